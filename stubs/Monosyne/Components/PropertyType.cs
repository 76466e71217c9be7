// Stand-in for the engine's Monosyne.Components.PropertyType: the type of a component property.
namespace Monosyne.Components
{
    public class PropertyType
    {
        public PropertyType(System.Type type)
        {
            Type = type;
        }

        public System.Type Type { get; }
    }
}
