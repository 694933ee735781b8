/*
 * Token result, holding the token string and its expiry time.
 */
using Newtonsoft.Json;
using System;

namespace fendeVel.Infrastructure.Model
{
    public class PricePrintRequestTokenDTO
    {
        public string token { get; set; }
        public DateTime expire_time { get; set; }
    }
}
