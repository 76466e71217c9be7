// Stand-in for the engine's Monosyne.Components.PropertyMap: the public properties of a component type, by name,
// each with a holder that reads and writes it on a component; one map a type, made when first asked for.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Monosyne.Components
{
    public class PropertyMap
    {
        private static readonly ConcurrentDictionary<Type, PropertyMap> Maps = new ConcurrentDictionary<Type, PropertyMap>();

        private PropertyMap(Type type)
        {
            PropertyHolders = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name)
                .ToDictionary(g => g.Key, g => PropertyHolder.Create(g.OrderByDescending(p => Depth(p.DeclaringType)).First()));
        }

        public static PropertyMap Of(Type type) => Maps.GetOrAdd(type, t => new PropertyMap(t));

        public IDictionary<string, PropertyHolder> PropertyHolders { get; }

        public bool ContainsProperty(string name) => PropertyHolders.ContainsKey(name);

        /// <summary>The holder of the named property; KeyNotFoundException when the type has none.</summary>
        public PropertyHolder GetPropertyHolder(string name) => PropertyHolders[name];

        public PropertyHolder<T> GetPropertyHolder<T>(string name) => (PropertyHolder<T>) PropertyHolders[name];

        private static int Depth(Type type)
        {
            var depth = 0;
            for (; type != null; type = type.BaseType) depth++;
            return depth;
        }
    }
}
