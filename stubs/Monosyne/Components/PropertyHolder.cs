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

        /// <summary>A text (a minigame config's property value) is read as the property's type.</summary>
        public void SetObject(object component, object value) => Property.SetValue(component,
            value is string text && Property.PropertyType != typeof(string) ? Convert.ChangeType(text, Property.PropertyType, System.Globalization.CultureInfo.InvariantCulture) : value);

        internal static PropertyHolder Create(PropertyInfo property)
        {
            var type = typeof(PropertyHolder<>).MakeGenericType(property.PropertyType);
            return (PropertyHolder) Activator.CreateInstance(type, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] {property}, null);
        }
    }
}
