using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using ZALVETIA.Common.UserInterface.Slot;

namespace TelmeRia.Slot.Preloader
{
    /// <summary>
    /// The loading screen of a slot or bonus game built on its loading scene: the progress (0 to
    /// 100) fills the scene's progress bars.
    /// </summary>
    public class PreloaderControlV3 : ISlotPreloaderControl
    {
        public PreloaderControlV3(AbstractNode node)
        {
            Node = node;
        }

        public AbstractNode Node { get; private set; }

        public void UpdateLoadingStatus(float progress)
        {
            foreach (var bar in Node.FindByType<ProgressBarNode>())
            {
                bar.Numeric.Value = bar.Numeric.Min + (bar.Numeric.Max - bar.Numeric.Min) * progress / 100f;
            }
        }

        public void Dispose()
        {
            Node?.Dispose();
            Node = null;
        }
    }
}
