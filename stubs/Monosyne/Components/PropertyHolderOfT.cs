// Stand-in for the engine's Monosyne.Components.PropertyHolder<T>: reads and writes one property of type T.
using System.Reflection;

namespace Monosyne.Components
{
    public class PropertyHolder<T> : PropertyHolder
    {
        internal PropertyHolder(PropertyInfo property) : base(property)
        {
        }

        public T Get(object component) => (T) GetObject(component);

        public void Set(object component, T value) => SetObject(component, value);
    }
}
