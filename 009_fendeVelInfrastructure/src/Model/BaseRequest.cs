/*
 * Empty base type; it declares only a parameterless constructor.
 */
using Newtonsoft.Json;

namespace fendeVel.Infrastructure.Model
{
    public class BaseRequest
    {
        public BaseRequest()
        {
        }
    }
}
