/*
 * Static helpers that wrap Json.NET's JsonConvert with fixed settings for writing and reading
 * objects.
 */
using Newtonsoft.Json;

using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

using Newtonsoft.Json.Serialization;

namespace RALNEZO
{
    public class JsonWrapper
    {
        public JsonWrapper() { }

        public static string Serialize(object obj, bool intend)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            // Null members are left out of the output instead of being written as null.
            settings.NullValueHandling = NullValueHandling.Ignore;
            Newtonsoft.Json.Formatting indentation = Newtonsoft.Json.Formatting.Indented;
            // Passing false for intend gives compact single-line output; true keeps indented
            // output.
            if (intend == false)
            {
                indentation = Newtonsoft.Json.Formatting.None;
            }
            
            return JsonConvert.SerializeObject(obj, indentation, settings);
        }

        #region Deserialize

        public static T Deserialize2<T>(string value)
        {
            // DefaultValueHandling.Ignore skips JSON values equal to a member's default, so that
            // member keeps the value its initializer gave it.
            return JsonConvert.DeserializeObject<T>(
                value,
                new JsonSerializerSettings {
                    DefaultValueHandling = DefaultValueHandling.Ignore
                });
        }
        
        public static T Deserialize<T>(object value)
        {
            // value is first turned into a string with Convert.ToString, then parsed with default
            // settings.
            return JsonConvert.DeserializeObject<T>(System.Convert.ToString(value));
        }
        #endregion
    }
}
