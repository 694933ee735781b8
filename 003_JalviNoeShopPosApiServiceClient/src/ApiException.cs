/*
 * Exception type carrying an error message and the request URL; ApiService catches it to log that
 * URL before rethrowing.
 */
using System;

namespace JalviNo.eShop.Pos.ApiServiceClient
{
    public class ApiException:Exception
    {
        public ApiException(string message,string url)
        {
            this.Message = message;
            this.Url = url;
        }

        public string Url { get; set; }
        public string Message { get; set; }

        public string poseData { get; set; }
    }
}
