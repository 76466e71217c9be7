// Stand-in for the engine's Monosyne.Input.AbstractTouchTranslator: what turns the touches of a touch panel into
// events for the scene; the panel stays reachable for code that watches the raw touches.
namespace Monosyne.Input
{
    public abstract class AbstractTouchTranslator
    {
        protected AbstractTouchTranslator(ITouchPanel touchPanel)
        {
            TouchPanel = touchPanel;
        }

        public ITouchPanel TouchPanel { get; }
    }
}
