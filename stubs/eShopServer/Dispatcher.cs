// Part of the web-API stand-in (stubs/eShopServer): routing and reply writing.
//
// Routes:
//   POST /api/{Controller}/{Action}  → public method {Action} of a class named {Controller}Controller in this
//                                      assembly (names ignore case). To add routes, drop in a new file with a
//                                      class XxxController and public methods.
//   any path registered with Dispatcher.MapPath(path, handler) (e.g. "/GetGoodsInfo.ashx").
// Binding of an action's parameters, by name (ignoring case):
//   - from the query string (?k1=v1&...&pid= or ?posId=), converted to the parameter type
//     (DateTime as yyyyMMddHHmmss, the form 003's client sends);
//   - a parameter of type HttpListenerContext gets the request context;
//   - a parameter named "body" of type string gets the raw body;
//   - otherwise the JSON body deserialized into the parameter type (at most one such parameter).
// Replies:
//   - DataTable / DataSet → a JSON string holding Base64 of their BinaryFormatter bytes (what 003's client reads);
//   - RawReply → its text as is; void → empty body; anything else → JSON.
//   - an exception thrown by an action → HTTP 500 with the message as text.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using JalviNo.eShop.PosModel.common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace eShopServer
{
    /// <summary>A reply written as given (already JSON, or plain text).</summary>
    public class RawReply
    {
        public string Text;
        public string ContentType = "application/json; charset=utf-8";
        public RawReply(string text) { Text = text; }
    }

    public static class Dispatcher
    {
        /// <summary>JSON settings of both directions: dates as 003's client (FrameWorkLib JsonNet) writes them.</summary>
        public static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff" } },
        };

        static readonly Dictionary<string, Type> Controllers = typeof(Dispatcher).Assembly.GetTypes()
            .Where(t => t.IsClass && t.Name.EndsWith("Controller", StringComparison.Ordinal))
            .ToDictionary(t => t.Name.Substring(0, t.Name.Length - "Controller".Length), t => t, StringComparer.OrdinalIgnoreCase);

        static readonly Dictionary<string, Func<HttpListenerContext, string, object>> Paths =
            new Dictionary<string, Func<HttpListenerContext, string, object>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Registers a plain path (e.g. "/GetGoodsInfo.ashx"); the handler gets the context and the body text.</summary>
        public static void MapPath(string path, Func<HttpListenerContext, string, object> handler)
        {
            lock (Paths) Paths[path] = handler;
        }

        static Dispatcher()
        {
            // Controllers may register plain paths in a static method named RegisterPaths().
            foreach (var type in Controllers.Values)
            {
                var register = type.GetMethod("RegisterPaths", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
                if (register != null) register.Invoke(null, null);
            }
        }

        public static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            string path = request.Url.AbsolutePath;
            try
            {
                object result;
                Func<HttpListenerContext, string, object> handler;
                lock (Paths) Paths.TryGetValue(path, out handler);
                if (handler != null)
                {
                    result = handler(context, body);
                    Write(context, 200, result, handler.Method.ReturnType);
                    return;
                }
                string[] parts = path.Trim('/').Split('/');
                Type controller;
                if (parts.Length != 3 || !parts[0].Equals("api", StringComparison.OrdinalIgnoreCase) || !Controllers.TryGetValue(parts[1], out controller))
                {
                    Write(context, 404, new RawReply("no route: " + path) { ContentType = "text/plain; charset=utf-8" }, typeof(RawReply));
                    return;
                }
                MethodInfo action = controller.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name.Equals(parts[2], StringComparison.OrdinalIgnoreCase));
                if (action == null)
                {
                    Write(context, 404, new RawReply("no action: " + path) { ContentType = "text/plain; charset=utf-8" }, typeof(RawReply));
                    return;
                }
                object[] args = Bind(action, context, body);
                object target = action.IsStatic ? null : Activator.CreateInstance(controller);
                try { result = action.Invoke(target, args); }
                catch (TargetInvocationException tie) { throw tie.InnerException; }
                Log(request, body, null);
                Write(context, 200, result, action.ReturnType);
            }
            catch (Exception ex)
            {
                Log(request, body, ex);
                try { Write(context, 500, new RawReply(ex.Message) { ContentType = "text/plain; charset=utf-8" }, typeof(RawReply)); }
                catch { }
            }
        }

        static object[] Bind(MethodInfo action, HttpListenerContext context, string body)
        {
            var query = context.Request.QueryString;
            var parameters = action.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var p = parameters[i];
                string key = query.AllKeys.FirstOrDefault(k => k != null && k.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (p.ParameterType == typeof(HttpListenerContext))
                    args[i] = context;
                else if (key != null)
                    args[i] = Convert(query[key], p.ParameterType);
                else if (p.Name == "body" && p.ParameterType == typeof(string))
                    args[i] = body;
                else if (!string.IsNullOrWhiteSpace(body) && !IsSimple(p.ParameterType))
                    args[i] = JsonConvert.DeserializeObject(body, p.ParameterType, Json);
                else if (!string.IsNullOrWhiteSpace(body) && p.ParameterType == typeof(string) && body.TrimStart().StartsWith("\""))
                    args[i] = JsonConvert.DeserializeObject<string>(body, Json);
                else if (p.HasDefaultValue)
                    args[i] = p.DefaultValue;
                else
                    args[i] = p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
            }
            return args;
        }

        static bool IsSimple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t.IsEnum;
        }

        static object Convert(string value, Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t == typeof(string)) return value;
            if (string.IsNullOrEmpty(value)) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (t == typeof(DateTime))
            {
                DateTime d;
                if (DateTime.TryParseExact(value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
                return DateTime.Parse(value, CultureInfo.InvariantCulture);
            }
            if (t == typeof(bool)) return bool.Parse(value);
            if (t.IsEnum) return Enum.Parse(t, value, true);
            return System.Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }

        static void Write(HttpListenerContext context, int status, object result, Type declared)
        {
            string text;
            string contentType = "application/json; charset=utf-8";
            if (result is RawReply)
            {
                text = ((RawReply)result).Text;
                contentType = ((RawReply)result).ContentType;
            }
            else if (result is DataTable)
                text = JsonConvert.SerializeObject(((DataTable)result).ToBinaryString());
            else if (result is DataSet)
                text = JsonConvert.SerializeObject(((DataSet)result).ToBinaryString());
            else if (declared == typeof(void))
                text = "";
            else
                text = JsonConvert.SerializeObject(result, Json);
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }

        static void Log(HttpListenerRequest request, string body, Exception ex)
        {
            string line = DateTime.Now.ToString("HH:mm:ss ") + request.HttpMethod + " " + request.Url.PathAndQuery
                + (string.IsNullOrEmpty(body) ? "" : " body=" + (body.Length > 300 ? body.Substring(0, 300) + "..." : body))
                + (ex == null ? "" : " ERROR " + ex.GetType().Name + ": " + ex.Message);
            lock (Console.Out) Console.WriteLine(line);
        }
    }
}
