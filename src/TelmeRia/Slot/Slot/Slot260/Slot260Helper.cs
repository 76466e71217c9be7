/*
 * Writes the free-spin count from the response's count feature, as text, into the scene's
 * "fs_counter" bitmap text node. The info tooltip calls it each time it is shown.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot260
{
    public class Slot260Helper
    {
        public static void UpdateFsCounter(GameComponent scene, SpinResponse response)
        {
            scene.FindById<Monosyne.Scene.V3.BitmapTextNode>("fs_counter").TextRenderer.Text =
                response.GetCountFeature().count.ToString();
        }
    }
}
