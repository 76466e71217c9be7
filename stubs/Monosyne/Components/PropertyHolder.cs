// Stand-in for the engine's Monosyne.Components.PropertyHolder: reads and writes one property of a component.
using System;
using System.Reflection;

namespace Monosyne.Components
{
    public abstract class PropertyHolder
    {
        protected PropertyHolder(PropertyInfo property)
        {
            Property = property;
            PropertyType = new PropertyType(property.PropertyType);
        }

        protected PropertyInfo Property { get; }

        public PropertyType PropertyType { get; }

        public object GetObject(object component) => Property.GetValue(component);

        public void SetObject(object component, object value) => Property.SetValue(component, value);

        internal static PropertyHolder Create(PropertyInfo property)
        {
            var type = typeof(PropertyHolder<>).MakeGenericType(property.PropertyType);
            return (PropertyHolder) Activator.CreateInstance(type, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] {property}, null);
        }
    }
}
