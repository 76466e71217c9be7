/*
 * Slot component that, on load, shifts and rescales the scene's transform model when the device
 * screen is 4:3; other aspect ratios leave the transform as it was loaded.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.Screen;

namespace TelmeRia.Slot.EnvironmentComponents
{
    public class ScaleComponent : SlotComponent
    {
        private readonly Vector2D _offset4X3;
        private readonly Vector2D _scale4X3;

        public ScaleComponent(Vector2D offset4X3, Vector2D scale4X3)
        {
            // The constructor adjusts its inputs up front: x of the offset gets 78 added, and both
            // scale axes are multiplied by 2160/2592, so a scale of (1, 1) becomes about (0.833,
            // 0.833).
            _offset4X3 = offset4X3 + new Vector2D(78f, 0f);
            _scale4X3 = scale4X3 * new Vector2D(2160f / 2592f, 2160f / 2592f);
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);

            var deviceAspectRatio = ((SlotsGame)context.Scene.Game).DeviceScreen.SceneAspectRatio;

            var still_Base_6Reels = context.Scene.GetTransformModel();

            if (deviceAspectRatio == AspectRatio.Aspect4X3)
            {
                // The offset is added to the current position rather than assigned, so each
                // further Load would shift the transform again.
                still_Base_6Reels.Position += (_offset4X3);
                still_Base_6Reels.Scale = _scale4X3;
            }
        }
    }
}
