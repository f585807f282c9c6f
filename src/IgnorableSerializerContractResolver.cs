using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace RALNEZO
{
    /// <summary>
    /// Forces properties on or off by the type of the property, not by the type that declares it.
    /// Include takes precedence over Ignore.
    /// </summary>
    public class IgnorableSerializerContractResolver : DefaultContractResolver
    {
        protected readonly Dictionary<Type, HashSet<string>> Ignores;
        protected readonly Dictionary<Type, HashSet<string>> Includes;

        public IgnorableSerializerContractResolver() : base()
        {
            this.Ignores = new Dictionary<Type, HashSet<string>>();
            this.Includes = new Dictionary<Type, HashSet<string>>();
        }

        /// <summary>
        /// Explicitly include a property from serialization for the given type.
        /// </summary>
        /// <param name="type">The object type that is to be serialized.</param>
        /// <param name="propertyName">A list of the name of the propery that should be serialized.</param>
        public void Include(Type type, params string[] propertyName)
        {
            if (!this.Includes.ContainsKey(type))
            {
                this.Includes[type] = new HashSet<string>();
            }

            foreach (var prop in propertyName)
            {
                Includes[type].Add(prop);
            }
        }

        /// <summary>
        /// Checks whether a property is explicitly included for the given type.
        /// </summary>
        /// <param name="type">The object type that is to be serialized.</param>
        /// <param name="propertyName">The name of the property to check.</param>
        public bool IsIncluded(Type type, string propertyName)
        {
            if (type == null || !Includes.ContainsKey(type)) return false;
            // An empty set means every property of this type counts as included.
            if (Includes[type].Count == 0) return true;
            return Includes[type].Contains(propertyName);
        }

        /// <summary>
        /// Explicitly ignore a property from serialziation for the given type.
        /// </summary>
        /// <param name="type">The object type that is to be serialized.</param>
        /// <param name="propertyName">A list of the name of the propery that should be ignored.</param>
        public void Ignore(Type type, params string[] propertyName)
        {
            if (!this.Ignores.ContainsKey(type))
            {
                this.Ignores[type] = new HashSet<string>();
            }

            foreach (var prop in propertyName)
            {
                Ignores[type].Add(prop);
            }
        }

        /// <summary>
        /// Checks whether a property is explicitly ignored for the given type.
        /// </summary>
        /// <param name="type">The object type that is to be serialized.</param>
        /// <param name="propertyName">The name of the property to check.</param>
        public bool IsIgnored(Type type, string propertyName)
        {
            if (type == null || !Ignores.ContainsKey(type)) return false;
            if (Ignores[type].Count == 0) return true;
            return Ignores[type].Contains(propertyName);
        }

        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty (MemberInfo member, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            
            // The base type is checked as well, so registering a base class also covers properties
            // typed as its direct subclasses, though only one level up.
            if (IsIncluded(property.PropertyType, property.PropertyName) || IsIncluded(property.PropertyType.BaseType, property.PropertyName))
            {
                // ShouldSerialize is only set when a rule matches. Otherwise the library default
                // is left in place.
                property.ShouldSerialize = instance => { return true; };
            }
            else if (IsIgnored(property.PropertyType, property.PropertyName) || IsIgnored(property.PropertyType.BaseType, property.PropertyName))
            {
                property.ShouldSerialize = instance => { return false; };
            }

            return property;
        }
    }
}
