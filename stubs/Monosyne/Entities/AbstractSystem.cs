// Stand-in for the engine's Monosyne.Entities.AbstractSystem: per-frame work over an engine's entities; once
// registered, the engine updates it every frame in UpdateOrder.
namespace Monosyne.Entities
{
    public abstract class AbstractSystem
    {
        protected AbstractSystem(Engine engine)
        {
            Engine = engine;
        }

        public Engine Engine { get; }

        public int UpdateOrder { get; set; }

        public void Register() => Engine.Add(this);

        public void Unregister() => Engine.Remove(this);

        public abstract void Update(GameTime time);
    }
}
