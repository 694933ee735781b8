/*
 * Sends simple HTTP requests and returns the response body as a string. HttpGet issues a GET
 * request and decodes the body with the encoding the caller passes in. It returns an empty string
 * when the response has no stream. HttpPost sends a UTF-8 JSON body and can add a Basic
 * authorization header. It turns web failures into a plain Exception carrying either the server's
 * error body or the transport message. The two methods share no state.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace fendeVel.Infrastructure
{
    public  class HttpHelper
    {
        public static string HttpGet(string url, Encoding encoding)
        {
            // Remains empty, and is returned as is, when GetResponseStream yields null.
            string html = string.Empty;
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.ContentType = "text/html";
            var rsp = (HttpWebResponse)req.GetResponse();
            Stream respStream = rsp.GetResponseStream();
            if (respStream != null)
            {
                StreamReader streamReader = new StreamReader(respStream, encoding);
                html = streamReader.ReadToEnd();
                streamReader.Close();
                respStream.Close();
                return html;
            }
            return html;
        }

        /// <summary>
        /// timeout is in milliseconds, as HttpWebRequest.Timeout expects, so the default allows
        /// three seconds.
        /// </summary>
        public static string HttpPost(string url, string body, string auth=null,int timeout=3000)
        {
            try
            {
                Encoding encoding = Encoding.UTF8;
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Timeout = timeout;
                httpWebRequest.Method = "POST";
                httpWebRequest.Accept = "application/json, text/javascript, */*";

                httpWebRequest.ContentType = "application/json; charset=utf-8";
                if (!string.IsNullOrEmpty(auth))
                {
                    // auth is placed after "Basic " exactly as given; no encoding is applied here.
                    httpWebRequest.Headers.Add("Authorization", string.Format("Basic {0}", auth));
                }
                httpWebRequest.CookieContainer = new CookieContainer();
                byte[] byData = encoding.GetBytes(body);
                // ContentLength must be the UTF-8 byte count, not the character count: a body of
                // one Chinese character is 3 bytes.
                httpWebRequest.ContentLength = byData.Length;
                httpWebRequest.GetRequestStream().Write(byData, 0, byData.Length);
                var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var responseReader = new StreamReader(httpWebResponse.GetResponseStream(), encoding))
                {
                    return responseReader.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                // Response is null when no HTTP reply arrived, for example on a timeout or a
                // connection failure.
                HttpWebResponse hw = (HttpWebResponse)ex.Response;
                if (hw != null)
                {
                    StringBuilder result = new StringBuilder();
                    using (hw)
                    using (StreamReader respStream = new StreamReader(hw.GetResponseStream(), Encoding.UTF8))
                    {
                        result.Append(respStream.ReadToEnd());
                    }
                    // The server's error body becomes the message, so callers see that text rather
                    // than the status code.
                    throw new Exception(result.ToString());
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }

      
    }
}
