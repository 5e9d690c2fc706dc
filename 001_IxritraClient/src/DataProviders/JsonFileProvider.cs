/*
 * Wraps Newtonsoft.Json for converting objects to and from JSON text and files. The first use of
 * any member of this class installs process-wide default settings. Every method delegates to
 * JsonConvert, so all of them share those defaults: indented output, omitted null properties,
 * logged errors, and IParameters members read through ParametersJsonConverter.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ixritra.Client.DataProviders
{
    /// <summary>
    ///     Json文件操作类.
    /// </summary>
    public static class JsonFileProvider
    {
        /// <summary>
        ///     日志记录类.
        /// </summary>
        private static readonly Logger Logger;

        /// <summary>
        ///     初始化默认序列化属性.
        /// </summary>
        static JsonFileProvider()
        {
            Logger = LogManager.GetCurrentClassLogger();
            // Assigning JsonConvert.DefaultSettings changes the defaults for every JsonConvert
            // call in the process, not only this class, and the factory builds a fresh settings
            // object each time. The Error handler only logs and never sets Handled, so the
            // exception still reaches the caller.
            JsonConvert.DefaultSettings = () =>
                new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented,
                    NullValueHandling = NullValueHandling.Ignore,
                    Error = (sender, args) => { Logger.Error(args.ErrorContext.Error); },
                    Converters = new List<JsonConverter>
                    {
                        new ParametersJsonConverter()
                    }
                };
        }

        /// <summary>
        ///     把对象序列化为Json文本 (当对象为null时, 返回null).
        /// </summary>
        public static string Serialize(object obj) => JsonConvert.SerializeObject(obj);

        /// <summary>
        ///     从Json文本中反序列化为对象.
        /// </summary>
        public static T Deserialize<T>(string text) => JsonConvert.DeserializeObject<T>(text);

        /// <summary>
        ///     从Json文本中反序列化为对象.
        /// </summary>
        public static object Deserialize(string text, Type type) => JsonConvert.DeserializeObject(text, type);

        /// <summary>
        ///     从Json文件中反序列化为对象.
        /// </summary>
        public static T ReadFile<T>(string path)
            => JsonConvert.DeserializeObject<T>(File.ReadAllText(path));

        /// <summary>
        ///     将对象序列为Json文本并保存至文件.
        /// </summary>
        public static void WriteFile(string path, object value)
        {
            var text = JsonConvert.SerializeObject(value);
            // WriteAllText creates the file or replaces its whole content, and it throws if the
            // directory in path does not exist.
            File.WriteAllText(path, text);
        }
    }
}
