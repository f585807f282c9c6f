/*
 * Lets Json.NET write a Unity Quaternion as an object with x, y, z and w fields and read it back.
 * ReadJson walks the tokens of one object, gathering the components in the proxy struct, and
 * builds the Quaternion only after the closing EndObject.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public struct QuatProxy
    {
        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }
        public float w { get; set; }
    }

    public class ConverterQuaternion : JsonConverter
    {
        public ConverterQuaternion() { }
        
        public override bool CanConvert (System.Type objectType)
        {
            if (typeof(Quaternion) == objectType)
            {
                return true;
            }
            
            return false;
        }
        
        public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is Quaternion)
            {
                Quaternion q = (Quaternion)value;
                writer.WriteStartObject();
                writer.WritePropertyName("x");
                writer.WriteValue(q.x);
                writer.WritePropertyName("y");
                writer.WriteValue(q.y);
                writer.WritePropertyName("z");
                writer.WriteValue(q.z);
                writer.WritePropertyName("w");
                writer.WriteValue(q.w);
                writer.WriteEndObject();
            }
            else
            {
                throw new System.Exception("Expected Quaternion object value.");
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
            
            // Missing components stay 0: {"x":0,"y":0,"z":0} yields (0,0,0,0), not the identity
            // rotation (0,0,0,1), so w has to be present in the JSON.
            QuatProxy proxy = new QuatProxy();
            
            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.PropertyName)
                {
                    // Names are lowercased first, so "W" and "w" both match; a property that
                    // matches none of the four is passed over, and the next loop read consumes its
                    // value.
                    string propertyName = reader.Value.ToString().ToLower();
                    if (propertyName == "x")
                    {
                        // Advances from the name to its value; Convert.ToSingle accepts both
                        // integer and floating values, so 1 and 1.0 both give 1f.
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
                    if (propertyName == "w")
                    {
                        reader.Read();
                        proxy.w = System.Convert.ToSingle(reader.Value);
                    }
                }
                else if (reader.TokenType == JsonToken.EndObject)
                {
                    break;
                }
            }

            // The four values are passed through as read, with no normalization, so a non-unit
            // quaternion in the JSON stays non-unit.
            Quaternion q = new Quaternion(proxy.x, proxy.y, proxy.z, proxy.w);
            return q;
        }
    }
}
