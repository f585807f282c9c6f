/*
 * Reads and writes Unity Vector3 values, and arrays of them, as JSON objects with x, y and z
 * fields. WriteJson emits either one object or an array of such objects, and ReadJson branches on
 * whether the current token is StartArray. Both read paths hand each property to ObjectRead, which
 * fills a proxy passed by ref, and turn the proxy into a Vector3 at each EndObject.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RALNEZO
{
    public struct Vec3Porxy
    {
        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }
    }

    public class ConverterVector3 : JsonConverter
    {
        public ConverterVector3() { }
        
        public override bool CanConvert (System.Type objectType)
        {
            if (typeof(Vector3) == objectType ||
                typeof(Vector3[]) == objectType)
            {
                return true;
            }

            return false;
        }
        
        public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is Vector3)
            {
                Vector3 v3 = (Vector3)value;
                writer.WriteStartObject();
                writer.WritePropertyName("x");
                writer.WriteValue(v3.x);
                writer.WritePropertyName("y");
                writer.WriteValue(v3.y);
                writer.WritePropertyName("z");
                writer.WriteValue(v3.z);
                writer.WriteEndObject();
            }
            else if (value is Vector3[])
            {
                // Each element is written as its own object inside the array, the shape the array
                // branch of ReadJson expects.
                Vector3[] vec3Array = (Vector3[])value;

                writer.WriteStartArray();
                foreach (Vector3 vec3 in vec3Array)
                {
                    writer.WriteStartObject();
                    writer.WritePropertyName("x");
                    writer.WriteValue(vec3.x);
                    writer.WritePropertyName("y");
                    writer.WriteValue(vec3.y);
                    writer.WritePropertyName("z");
                    writer.WriteValue(vec3.z);
                    writer.WriteEndObject();
                }
                writer.WriteEndArray();
            }
            else
            {
                throw new System.Exception("Expected Vector3 object value.");
            }
        }

        public override object ReadJson (
            JsonReader reader, 
            System.Type objectType, 
            object existingValue, 
            JsonSerializer serializer)
        {
            // A JSON null is returned as null only when ReflectionUtils.IsNullableType accepts
            // objectType; otherwise it throws with the type named in the message.
            if (reader.TokenType == JsonToken.Null)
            {
                if (!Newtonsoft.Json.Utilities.ReflectionUtils.IsNullableType(objectType))
                    throw new System.Exception(Newtonsoft.Json.Utilities.StringUtils.FormatWith("Cannot convert null value to {0}.", System.Globalization.CultureInfo.InvariantCulture, objectType));
                
                return null;
            }

            Vec3Porxy proxy = new Vec3Porxy();
            // On StartArray, each EndObject appends the collected vector and resets the proxy, so
            // [{"x":1},{"y":2}] gives (1,0,0) and (0,2,0) rather than carrying x = 1 into the
            // second; an empty array gives an empty Vector3[].
            if (reader.TokenType == JsonToken.StartArray)
            {
                List<Vector3> vecArray = new List<Vector3>();
                while (reader.Read())
                {
                    if (reader.TokenType == JsonToken.PropertyName)
                    {
                        ObjectRead(reader, ref proxy);
                    }
                    else if (reader.TokenType == JsonToken.EndObject)
                    {
                        Vector3 v = new Vector3(proxy.x, proxy.y, proxy.z);
                        vecArray.Add(v);
                        proxy = new Vec3Porxy();
                    }
                    else if (reader.TokenType == JsonToken.EndArray)
                    {
                        // Returning at EndArray leaves the reader on the array's closing token.
                        break;
                    }
                }
                return vecArray.ToArray();
            }
            else
            {
                while (reader.Read())
                {
                    if (reader.TokenType == JsonToken.PropertyName)
                    {
                        ObjectRead(reader, ref proxy);
                    }
                    else if (reader.TokenType == JsonToken.EndObject)
                    {
                        break;
                    }
                }
                // Components missing from the object stay 0, so {"y":5} reads as (0,5,0).
                Vector3 v = new Vector3(proxy.x, proxy.y, proxy.z);
                return v;
            }
        }

        /// <summary>
        /// Expects the reader on a PropertyName token. Names are lowercased, and on a match it
        /// advances to the value and stores it through Convert.ToSingle. The proxy is passed by ref
        /// because it is a struct, and writes to a copy would be lost.
        /// </summary>
        private void ObjectRead(JsonReader reader, ref Vec3Porxy proxy)
        {
            string propertyName = reader.Value.ToString().ToLower();
            if (propertyName == "x")
            {
                reader.Read();
                proxy.x = System.Convert.ToSingle(reader.Value);
            }
            if (propertyName == "y")
            {
                reader.Read();
                proxy.y = System.Convert.ToSingle(reader.Value);
            }
            if (propertyName == "z")
            {
                reader.Read();
                proxy.z = System.Convert.ToSingle(reader.Value);
            }
        }
    }
}
