// Stand-in for the engine's Monosyne.Entities.Index: the slot of a named entity component in its engine.
namespace Monosyne.Entities
{
    public class Index
    {
        public Index()
        {
        }

        public Index(string componentName, int value)
        {
            ComponentName = componentName;
            Value = value;
        }

        public string ComponentName { get; }

        public int Value { get; }

        public override string ToString() => ComponentName;
    }
}
