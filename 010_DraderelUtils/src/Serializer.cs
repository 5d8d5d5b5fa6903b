/*
 * Wraps Json.NET in fixed settings objects paired with serialize and deserialize methods, so text
 * is read back with the settings it was written with. DeserializeRootName reads JSON whose
 * top-level key is only known at run time. It does this through a contract resolver that renames
 * the first property of RootObject<T> to that key. The same resolver also gives dictionary types
 * array contracts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Draderel.Utils
{
    public static class Serializer
    {
        /// <summary>
        /// Writes $type metadata for every object and uses it on reading to create the named types;
        /// assembly names are written without version details.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettingsAllSimple = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.All,
            TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple
        };

        /// <summary>
        /// Dates are written with the fixed yyyy-MM-dd HH:mm:ss pattern after conversion to UTC.
        /// Replace makes deserialization overwrite collections a constructor already filled instead
        /// of appending to them.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettingsApiWeb = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            DateFormatString = "yyyy-MM-dd HH:mm:ss",
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateParseHandling = DateParseHandling.DateTime,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        /// <summary>
        /// A reference loop in the object graph throws a JsonSerializationException.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettingsHash = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Error
        };

        private static readonly JsonSerializerSettings JsonSettingsHashOriginal = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize
        };

        private static readonly JsonSerializerSettings JsonSettingsEscapeHtml = new JsonSerializerSettings() 
        {
            Formatting = Formatting.None,
            StringEscapeHandling = StringEscapeHandling.EscapeHtml
        };

        public static string SerializeAllSimple<T>(T objectToSerialize)
        {
            // The explicit Indented argument sets the formatting for this call.
            return JsonConvert.SerializeObject(objectToSerialize, Newtonsoft.Json.Formatting.Indented, JsonSettingsAllSimple);
        }

        public static T DeserializeAllSimple<T>(string stringToDeserialize)
        {
            return JsonConvert.DeserializeObject<T>(stringToDeserialize, JsonSettingsAllSimple);
        }

        public static string SerializeApiWeb(object objectToSerialize)
        {
            return JsonConvert.SerializeObject(objectToSerialize, JsonSettingsApiWeb);
        }

        public static T DeserializeApiWeb<T>(string stringToDeserialize)
        {
            return JsonConvert.DeserializeObject<T>(stringToDeserialize, JsonSettingsApiWeb);
        }

        /// <summary>
        /// Uses Json.NET's default settings, or JsonConvert.DefaultSettings if set, unlike
        /// Serialize, which indents and replaces collections.
        /// </summary>
        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
        
        public static T DeserializeObject<T>(string serialized)
        {
            return JsonConvert.DeserializeObject<T>(serialized);
        }

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, JsonSettings);
        }

        public static T Deserialize<T>(string serialized)
        {
            return JsonConvert.DeserializeObject<T>(serialized, JsonSettings);
        }

        public static string SerializeHash(object obj)
        {
            return JsonConvert.SerializeObject(obj, JsonSettingsHash);
        }

        public static T DeserializeHash<T>(string serialized)
        {
            return JsonConvert.DeserializeObject<T>(serialized, JsonSettingsHash);
        }

        public static string SerializeEtsy(object objectToSerialize)
        {
            return JsonConvert.SerializeObject(objectToSerialize, JsonSettingsEscapeHtml);
        }

        public static T DeserializeEtsy<T>(string stringToDeserialize)
        {
            return JsonConvert.DeserializeObject<T>(stringToDeserialize, JsonSettingsEscapeHtml);
        }

        /// <summary>
        /// Example: with rootName "orders", JSON {"orders": ...} fills the first property of
        /// RootObject&lt;T&gt;. A new resolver is built on every call.
        /// </summary>
        public static RootObject<T> DeserializeRootName<T>(string json, string rootName)
        {
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new JsonRootNameResolver(rootName)
            };

            return JsonConvert.DeserializeObject<RootObject<T>>(json, settings);
        }
    }

    public class JsonRootNameResolver : DefaultContractResolver
    {
        private readonly string _rootName;

        public JsonRootNameResolver(string rootName)
        {
            _rootName = rootName;
        }

        protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
        {
            var properties = base.CreateProperties(type, memberSerialization);
            // Only closed RootObject<> types are renamed; nested types keep their normal property
            // names. First() throws if the type has no serializable properties.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(RootObject<>))
            {
                // The first (and only) property is for the generic RootObject<T>.Root property
                properties.First().PropertyName = _rootName;
            }
            return properties;
        }

        /// <summary>
        /// Any type implementing IDictionary or IDictionary&lt;,&gt; gets an array contract, so it
        /// is handled as a JSON array instead of an object with keys.
        /// </summary>
        protected override JsonContract CreateContract(System.Type objectType)
        {
            //Handles the issue with newer Json.Net versions (13.0.1)
            //https://github.com/Shopify/dotliquid/issues/620
            //https://github.com/JamesNK/Newtonsoft.Json/issues/1581
            if (objectType.GetInterfaces().Any(i =>
                i == typeof(IDictionary) ||
                (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>))))
            {
                return base.CreateArrayContract(objectType);
            }

            return base.CreateContract(objectType);
        }
    }

    /// <summary>
    /// Marker attribute allowed on properties only.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class IgnoreAttribute : System.Attribute
    {
    }
}
