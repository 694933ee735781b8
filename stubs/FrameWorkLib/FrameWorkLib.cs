// Stand-in for the maker's framework library JalviNo.eShop.FrameWorkLib, which is not published:
// the container bootstrap, the HTTP client and the JSON serializer that 003's web-API client and 005's Main call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Autofac;
using JalviNo.eShop.FrameWorkLib.Configurations;
using JalviNo.eShop.FrameWorkLib.IO;
using JalviNo.eShop.FrameWorkLib.Serializing;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JalviNo.eShop.FrameWorkLib.Components
{
    /// <summary>The services container that Configuration.BuildContainer fills.</summary>
    public static class ObjectContainer
    {
        internal static IContainer Current;

        public static T Resolve<T>()
        {
            if (Current == null)
                throw new InvalidOperationException("ObjectContainer: Configuration.Create()...BuildContainer() has not run.");
            return Current.Resolve<T>();
        }
    }
}

namespace JalviNo.eShop.FrameWorkLib.IO
{
    public interface IHttpService
    {
        void SetContentType(string type);
        /// <summary>Adds the header, or replaces it when it is there already.</summary>
        void AddHeader(string key, string ctx);
        void SetTimeOut(int msec);
        string HttpPost(string url, string data);
        string HttpGet(string url);
    }

    /// <summary>HTTP client over HttpWebRequest; headers, content type and timeout stay until changed.</summary>
    public class HttpService : IHttpService
    {
        protected readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        protected string ContentType = "application/x-www-form-urlencoded";
        protected int TimeOut = 100000;
        protected Encoding Encoding = Encoding.UTF8;

        public void SetContentType(string type) { ContentType = type; }
        public void AddHeader(string key, string ctx) { Headers[key] = ctx; }
        public void SetTimeOut(int msec) { TimeOut = msec; }

        public string HttpPost(string url, string data)
        {
            var request = CreateRequest(url, "POST");
            var body = Encoding.GetBytes(data ?? "");
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            return ReadResponse(request);
        }

        public string HttpGet(string url)
        {
            return ReadResponse(CreateRequest(url, "GET"));
        }

        protected virtual HttpWebRequest CreateRequest(string url, string method)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Timeout = TimeOut;
            request.ReadWriteTimeout = TimeOut;
            request.ContentType = ContentType.Trim();
            foreach (var header in Headers)
                request.Headers[header.Key] = header.Value ?? "";
            return request;
        }

        protected string ReadResponse(HttpWebRequest request)
        {
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding))
                return reader.ReadToEnd();
        }
    }
}

namespace JalviNo.eShop.FrameWorkLib.Serializing
{
    public interface IJsonSerializer
    {
        string Serialize(object obj);
        object Deserialize(string value, Type type);
    }
}

namespace JalviNo.eShop.FrameWorkLib.JsonNet
{
    /// <summary>Json.NET serializer, dates as yyyy-MM-dd HH:mm:ss.fff.</summary>
    public class NewtonsoftJsonSerializer : IJsonSerializer
    {
        private readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff" } },
        };

        public string Serialize(object obj) { return obj == null ? null : JsonConvert.SerializeObject(obj, settings); }
        public object Deserialize(string value, Type type) { return JsonConvert.DeserializeObject(value, type, settings); }
    }

    public static class ConfigurationExtensions
    {
        public static Configuration UseJsonNet(this Configuration configuration)
        {
            configuration.Builder.RegisterType<NewtonsoftJsonSerializer>().As<IJsonSerializer>().SingleInstance();
            return configuration;
        }
    }
}

namespace JalviNo.eShop.FrameWorkLib.Autofac
{
    public static class ConfigurationExtensions
    {
        public static Configuration UseAutofac(this Configuration configuration)
        {
            configuration.Builder = new ContainerBuilder();
            return configuration;
        }

        /// <summary>Registers the default implementations of the framework's interfaces.</summary>
        public static Configuration UseAutofacDefaultRegist(this Configuration configuration)
        {
            configuration.Builder.RegisterType<HttpService>().As<IHttpService>().InstancePerDependency();
            return configuration;
        }
    }
}

namespace JalviNo.eShop.FrameWorkLib.Configurations
{
    public class Configuration
    {
        internal ContainerBuilder Builder;

        public static Configuration Create() { return new Configuration(); }

        public Configuration RegisterCommonComponents() { return this; }

        public Configuration BuildContainer()
        {
            Components.ObjectContainer.Current = Builder.Build();
            return this;
        }
    }
}
