/*
 * Token request carrying the client id, app id and app key as plain strings.
 */
using Newtonsoft.Json;

namespace fendeVel.Infrastructure.Model
{
    public class PricePrintRequestTokenRequest
    {
        public string client_id { get; set; }
        public string app_id { get; set; }
        public string app_key { get; set; }
    }
}
