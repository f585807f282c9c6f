/*
 * Lets Json.NET write a Unity Color as an object with r, g, b and a fields and read it back.
 * ReadJson walks the tokens of one object, gathering the components in the proxy struct, and
 * builds the Color only after the closing EndObject.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public struct ColorProxy
    {
        public float r { get; set; }
        public float g { get; set; }
        public float b { get; set; }
        public float a { get; set; }
    }

    public class ConverterColor : JsonConverter
    {
        public ConverterColor() { }

        public override bool CanConvert (System.Type objectType)
        {
            if (objectType == typeof(Color))
            {
                return true;
            }

            return false;
        }

        public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
        {
            Color color;
            if (value is Color)
            {
                color = (Color)value;
            }
            else
            {
                throw new System.Exception("Expected Color object value.");
            }

            writer.WriteStartObject();
            writer.WritePropertyName("r");
            writer.WriteValue(color.r);
            writer.WritePropertyName("g");
            writer.WriteValue(color.g);
            writer.WritePropertyName("b");
            writer.WriteValue(color.b);
            writer.WritePropertyName("a");
            writer.WriteValue(color.a);
            writer.WriteEndObject();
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
            
            // Components absent from the JSON stay 0, so {"r":1,"g":1,"b":1} reads as white with
            // alpha 0, which is fully transparent.
            ColorProxy proxy = new ColorProxy();

            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.PropertyName)
                {
                    // Names are lowercased first, so "R" and "r" both match; a property that
                    // matches none of the four is passed over, and the next loop read consumes its
                    // value.
                    string propertyName = reader.Value.ToString().ToLower();
                    if (propertyName == "r")
                    {
                        // Advances from the property name to its value; Convert.ToSingle takes the
                        // integer or floating value the reader yields, so 1 and 1.0 both give 1f.
                        reader.Read();
                        proxy.r = System.Convert.ToSingle(reader.Value);
                    }
                    if (propertyName == "g")
                    {
                        reader.Read();
                        proxy.g = System.Convert.ToSingle(reader.Value);
                    }
                    if (propertyName == "b")
                    {
                        reader.Read();
                        proxy.b = System.Convert.ToSingle(reader.Value);
                    }
                    if (propertyName == "a")
                    {
                        reader.Read();
                        proxy.a = System.Convert.ToSingle(reader.Value);
                    }
                }
                else if (reader.TokenType == JsonToken.EndObject)
                {
                    // Stops at the object's closing brace, leaving the reader on EndObject, where
                    // Json.NET expects a converter to finish.
                    break;
                }
            }

            Color c = new Color(proxy.r, proxy.g, proxy.b, proxy.a);
            return c;
        }
    }
}
