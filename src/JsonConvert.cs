/*
 * Json.NET converters that store Unity assets by name instead of content: two for Texture2D and
 * one for Material. Writing emits an object with a single name field; reading collects that name
 * in a one-field proxy and looks the asset up through Loader.Inst.GetLoadedResource. The two
 * texture converters accept the same type and differ only in the folder and file extension used
 * when reading, so the converter a member is bound to decides where its texture comes from.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace RALNEZO
{
    /// <summary>
    /// Special JSON COnverter Class
    /// </summary>
    
    //------------------------------
    // 1. Sky
    //------------------------------
    public struct SkyTextureProxy
    {
        public string name { get; set; }
    }

    /// <summary>
    /// Resolves sky textures: a name N read back becomes the "Resources" entry "Weather/Sky/N.png".
    /// </summary>
    public class ConverterSkyTexture : JsonConverter
    {
        public ConverterSkyTexture() { }

        /// <summary>
        /// The type comparison is exact, so only Texture2D itself is matched, not other texture
        /// types.
        /// </summary>
        public override bool CanConvert (System.Type objectType)
        {
            if (objectType == typeof(Texture2D))
            {
                return true;
            }

            return false;
        }

        public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
        {
            Texture2D tex;
            if (value is Texture2D)
            {
                tex = (Texture2D)value;
            }
            else
            {
                throw new System.Exception("Expected Texture2D object value.");
            }
            
            string name = "None";
            if (null != tex)
                name = tex.name;
            
            // Only the asset name is written, never the pixels, so reading back depends on an
            // asset of that name being loaded.
            writer.WriteStartObject();
            writer.WritePropertyName("name");
            writer.WriteValue(name);
            writer.WriteEndObject();
        }

        public override object ReadJson (JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                // Texture2D is a reference type, so a JSON null reads back as a null texture.
                if (objectType.IsValueType && !Newtonsoft.Json.Utilities.ReflectionUtils.IsNullableType(objectType))
                    throw new System.Exception(Newtonsoft.Json.Utilities.StringUtils.FormatWith("Cannot convert null value to {0}.", System.Globalization.CultureInfo.InvariantCulture, objectType));
                
                return null;
            }
            
            SkyTextureProxy proxy = new SkyTextureProxy();
            // Reads tokens up to the object's EndObject, so the reader ends on the closing brace
            // as Json.NET expects.
            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.PropertyName)
                {
                    // Property names are lowercased, so "Name" also matches; any other property is
                    // passed over.
                    string propertyName = reader.Value.ToString().ToLower();
                    if (propertyName == "name")
                    {
                        reader.Read();
                        // The as cast keeps only string values; a number or other token leaves
                        // name null.
                        proxy.name = reader.Value as string;
                    }
                }
                else if (reader.TokenType == JsonToken.EndObject)
                {
                    break;
                }
            }

            Texture2D target;
            // There are three outcomes: the name "None" maps to the shared placeholder in the
            // "System" resources, any other non-empty name maps to the sky folder, and an empty
            // string gives a new 8x8 texture named "Broken Texture".
            if (0 < proxy.name.Length)
            {
                if (proxy.name == "None")
                {
                    target = Loader.Inst.GetLoadedResource<Texture2D>("System", "System/Common/ETC/None.png");
                }
                else
                {
                    // For example, {"name":"Clear"} loads "Weather/Sky/Clear.png"; the assert
                    // flags a name that has no loaded asset.
                    target = Loader.Inst.GetLoadedResource<Texture2D>("Resources", "Weather/Sky/" + proxy.name + ".png");
                    Evaluation.ASSERT(null != target);
                }
            }
            else
            {
                // This texture is created fresh on every such read rather than taken from the
                // loader.
                target = new Texture2D(8, 8) { name = "Broken Texture" };
            }

            return target;
        }
    }

    //------------------------------
    // 2. LandmarkTextureProxy
    //------------------------------
    public struct LandmarkTextureProxy
    {
        public string name { get; set; }
    }

    /// <summary>
    /// Uses the same read and write scheme as the sky converter, but names resolve under
    /// "Weather/Landmark/" with a ".tga" extension.
    /// </summary>
    public class ConverterLandmarkTexture : JsonConverter
    {
        public ConverterLandmarkTexture() { }

        public override bool CanConvert (System.Type objectType)
        {
            if (objectType == typeof(Texture2D))
            {
                return true;
            }

            return false;
        }

        public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
        {
            Texture2D tex;
            if (value is Texture2D)
            {
                tex = (Texture2D)value;
            }
            else
            {
                throw new System.Exception("Expected Texture2D object value.");
            }
            
            string name = "None";
            if (null != tex)
                name = tex.name;
            
            writer.WriteStartObject();
            writer.WritePropertyName("name");
            writer.WriteValue(name);
            writer.WriteEndObject();
        }

        public override object ReadJson (JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                if (objectType.IsValueType && !Newtonsoft.Json.Utilities.ReflectionUtils.IsNullableType(objectType))
                    throw new System.Exception(Newtonsoft.Json.Utilities.StringUtils.FormatWith("Cannot convert null value to {0}.", System.Globalization.CultureInfo.InvariantCulture, objectType));
                
                return null;
            }
            
            LandmarkTextureProxy proxy = new LandmarkTextureProxy();
            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.PropertyName)
                {
                    string propertyName = reader.Value.ToString().ToLower();
                    if (propertyName == "name")
                    {
                        reader.Read();
                        proxy.name = reader.Value as string;
                    }
                }
                else if (reader.TokenType == JsonToken.EndObject)
                {
                    break;
                }
            }

            // Landmark names follow the same three-way choice as sky names: "None", any other
            // name, or empty.
            Texture2D target;
            if (0 < proxy.name.Length)
            {
                if (proxy.name == "None")
                {
                    target = Loader.Inst.GetLoadedResource<Texture2D>("System", "System/Common/ETC/None.png");
                }
                else
                {
                    // For example, {"name":"Tower"} loads "Weather/Landmark/Tower.tga".
                    target = Loader.Inst.GetLoadedResource<Texture2D>("Resources", "Weather/Landmark/" + proxy.name + ".tga");
                    Evaluation.ASSERT(null != target);
                }
            }
            else
            {
                // As with sky textures, an empty name gives a fresh 8x8 "Broken Texture" rather
                // than null.
                target = new Texture2D(8, 8) { name = "Broken Texture" };
            }
            return target;
        }
    }

    //------------------------------
    // 3. Material
    //------------------------------
    public struct MaterialProxy
    {
        public string name { get; set; }
    }

    /// <summary>
    /// Unlike the texture converters, this one has no placeholder: both "None" and an empty name
    /// read back as a null Material.
    /// </summary>
    public class ConverterMaterial : JsonConverter
    {
        public ConverterMaterial() { }
        
        public override bool CanConvert (System.Type objectType)
        {
            if (objectType == typeof(Material))
            {
                return true;
            }
            
            return false;
        }
        
        public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
        {
            Material material;
            if (value is Material)
            {
                material = (Material)value;
            }
            else
            {
                throw new System.Exception("Expected Material object value.");
            }
            
            string name = "None";
            if (null != material)
                name = material.name;
            
            // The material's name is stored in the same single-field shape the texture converters
            // use.
            writer.WriteStartObject();
            writer.WritePropertyName("name");
            writer.WriteValue(name);
            writer.WriteEndObject();
        }
        
        public override object ReadJson (JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                if (!Newtonsoft.Json.Utilities.ReflectionUtils.IsNullableType(objectType))
                    throw new System.Exception(Newtonsoft.Json.Utilities.StringUtils.FormatWith("Cannot convert null value to {0}.", System.Globalization.CultureInfo.InvariantCulture, objectType));
                
                return null;
            }
            
            MaterialProxy proxy = new MaterialProxy();
            // Only the name property is used; other properties are read past and dropped.
            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.PropertyName)
                {
                    string propertyName = reader.Value.ToString().ToLower();
                    if (propertyName == "name")
                    {
                        reader.Read();
                        proxy.name = reader.Value as string;
                    }
                }
                else if (reader.TokenType == JsonToken.EndObject)
                {
                    break;
                }
            }

            Material target;
            if (0 < proxy.name.Length)
            {
                if (proxy.name == "None")
                {
                    target = null;
                }
                else
                {
                    // Looks up "Weather/Material/N.mat" in the "Resources" set; with no assert
                    // here, whatever the loader returns for an unknown name is passed on.
                    target = Loader.Inst.GetLoadedResource<Material>("Resources", "Weather/Material/" + proxy.name + ".mat");
                }
            }
            else
            {
                target = null;
            }

            return target;
        }
    }
}
