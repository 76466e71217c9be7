using System;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace Slots.Common.Utils.Machines
{
    /// <summary>
    /// Helpers of the machines for V3 scenes.
    /// </summary>
    public static class UtilsV3
    {
        /// <summary>The node itself when it plays sound, else the first sound player under it, or null.</summary>
        public static SoundPlayerNode GetSound(AbstractNode node) => node.GetSound();

        /// <summary>The sound named id in the scene.</summary>
        public static SoundPlayerNode FindSound(AbstractNode scene, string id) => scene.FindSound(id);

        /// <summary>
        /// A press held in place on the button runs longPress, a click runs press; the click that ends a long
        /// press is not a press too. A disabled button runs neither.
        /// </summary>
        public static void AddBtnPressHandlers(this ButtonNode button, Action longPress, Action press)
        {
            var longPressed = false;
            button.TouchEvent += (widget, touch) =>
            {
                if (!(touch is LongTouchEvent) || button.Disabled) return;
                longPressed = true;
                longPress();
            };
            button.Clicked += () =>
            {
                if (longPressed)
                {
                    longPressed = false;
                    return;
                }
                press();
            };
        }
    }
}
