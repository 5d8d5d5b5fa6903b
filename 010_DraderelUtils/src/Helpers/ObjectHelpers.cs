using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Draderel.Utils
{
    /// <summary>
    /// Copies of objects.
    /// </summary>
    public static class ClassUtils
    {
        /// <summary>
        /// Copies all fields (public and private) and keeps shared references shared.
        /// </summary>
        private class FieldsContractResolver : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                // Drops the members the default resolver found, so only the fields added below are
                // written; otherwise a property and its backing field would both be copied.
                contract.Properties.Clear();
                // DeclaredOnly returns one level at a time, so the loop climbs the base types to
                // reach private fields of base classes too.
                for (var type = objectType; type != null && type != typeof(object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // [NonSerialized] fields are skipped and keep their default value in the
                        // copy.
                        if (field.IsNotSerialized)
                        {
                            continue;
                        }
                        var property = CreateProperty(field, MemberSerialization.Fields);
                        // Prefixed with the declaring type, so a base and a derived field of the
                        // same name stay apart, e.g. "N.Base.id" and "N.Derived.id".
                        property.PropertyName = type.FullName + "." + field.Name;
                        property.Readable = true;
                        property.Writable = true;
                        contract.Properties.Add(property);
                    }
                }
                return contract;
            }
        }

        /// <summary>
        /// $id/$ref keep shared references shared and let cycles through; Auto writes type names
        /// where the runtime type differs from the declared one; Replace swaps in read values
        /// instead of adding to collections a constructor filled.
        /// </summary>
        private static readonly JsonSerializerSettings CloneSettings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsContractResolver(),
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            TypeNameHandling = TypeNameHandling.Auto,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        /// <summary>
        /// A deep copy. [Serializable] types are copied through binary serialization, others
        /// field by field through JSON.
        /// </summary>
        public static T Clone<T>(this T source)
        {
            // Null in, default(T) out.
            if (source == null)
            {
                return default(T);
            }
            // The runtime type is used, not T, so a value held as a base type or interface is
            // copied as what it really is.
            if (!source.GetType().IsSerializable)
            {
                var json = JsonConvert.SerializeObject(source, source.GetType(), CloneSettings);
                return (T)JsonConvert.DeserializeObject(json, source.GetType(), CloneSettings);
            }
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                // The stream must be rewound before it is read back.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}

namespace Draderel
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The [Description] of an enum value, or its name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            if (value == null)
            {
                return null;
            }
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return attribute?.Description ?? value.ToString();
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>
        /// The messages of the exception and all inner exceptions, one a line.
        /// </summary>
        public static string FullMessage(this Exception exception)
        {
            var sb = new StringBuilder();
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.Append(e.Message);
            }
            return sb.ToString();
        }
    }
}
