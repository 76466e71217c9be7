using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Preloader
{
    /// <summary>
    /// The loading screen of a machine whose loading scene is laid out for portrait: the builder
    /// shows it as loaded, without the centering the common preloader gets; its progress bars fill
    /// as the common one's do.
    /// </summary>
    public class PortraitPreloaderControlV3 : PreloaderControlV3
    {
        public PortraitPreloaderControlV3(AbstractNode node) : base(node)
        {
        }
    }
}
