/*
 * Serializes and deserializes JSON with Json.NET through IJsonSerializer, and every call shares
 * one settings object. Dates are written in a fixed pattern with milliseconds, and non-public
 * parameterless constructors may be used. A nested contract resolver lets Json.NET fill properties
 * that have private setters.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PubAutoPosLib.InterFace;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace PubAutoPosLib.WebApi
{
    public class NewtonsoftJsonSerializer : IJsonSerializer
    {
        public JsonSerializerSettings Settings { get; private set; }

        public NewtonsoftJsonSerializer()
        {
            // Dates are written with a 24-hour clock, three-digit milliseconds and no offset.
            var timeConverter = new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff" };

            Settings = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter> { timeConverter },
                ContractResolver = new CustomContractResolver(),//解决内部支付json处理只有get没有set属性问题
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            };           
        }

        public string Serialize(object obj)
        {
            // A null object yields null rather than the JSON text "null".
            if (obj != null)
            {
                return JsonConvert.SerializeObject(obj, Settings);
            }
            return null;
        }

        public object Deserialize(string value, System.Type type)
        {
            // Both Deserialize overloads use the same Settings, so dates and private setters are
            // handled the same way.
            return JsonConvert.DeserializeObject(value, type, Settings);
        }


        public T Deserialize<T>(string value)
            where T : class
        {
            return JsonConvert.DeserializeObject<T>(value, Settings);
        }

        /// <summary>
        /// 解决内部支付json处理只有get没有set属性问题
        /// </summary>
        private class CustomContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                //重写内部Json.net合约解析器中创建JsonProperty的方法
                JsonProperty prop = base.CreateProperty(member, memberSerialization);
                // A property that Json.NET already treats as writable is left as it is.
                if (prop.Writable) return prop;
                var property = member as PropertyInfo;
                // Fields and other non-property members pass through unchanged.
                if (property == null) return prop;
                // GetSetMethod(true) also finds private and internal setters. A get-only property
                // with no setter at all stays read-only.
                var hasNonPublicSetter = property.GetSetMethod(true) != null;
                prop.Writable = hasNonPublicSetter;
                return prop;
            }
        }
    }
}
