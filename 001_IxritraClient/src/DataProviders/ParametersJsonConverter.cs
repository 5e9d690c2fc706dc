/*
 * Lets members declared as IParameters be deserialized by creating the concrete Parameters type,
 * since an interface cannot be instantiated; writing uses the serializer's normal output for the
 * runtime object.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Newtonsoft.Json;
using System;

namespace Ixritra.Client.DataProviders
{
    /// <summary>
    ///     参数类型转换器.
    /// </summary>
    public class ParametersJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            => serializer.Serialize(writer, value);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => serializer.Deserialize<Parameters>(reader);

        /// <summary>
        /// Only a declared type of exactly IParameters matches.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(IParameters);
    }
}
