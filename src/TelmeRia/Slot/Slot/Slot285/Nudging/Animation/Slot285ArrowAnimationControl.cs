/*
 * Wraps the arrow scene object and plays its named animations, each as an awaitable task tied to
 * the given token. The nudging controller first places the arrow at a fly holder and then plays
 * the show animation that matches the position.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot285.Nudging.Animation
{
    [SlotResource("slot/animations/cupid/arrow.object")]
    public class Slot285ArrowAnimationControl : UiControl
    {
        /// <summary>
        /// Formatted with the animation id, so id 3 gives "show_3".
        /// </summary>
        private const string ArrowStateId = "show_{0}";

        public Slot285ArrowAnimationControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public Task ChangeArrowStateAsync(int position, CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_sceneObject.GetAnimation(string.Format(ArrowStateId, position)), token);
        }

        public Task FlashArrowAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_sceneObject.GetAnimation("flash"), token);
        }

        public Task HideArrowAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_sceneObject.GetAnimation("hide"), token);
        }

        /// <summary>
        /// Writes the transform directly, with no animation. The controller uses it to put the
        /// arrow on a holder's coordinates before the arrow flies.
        /// </summary>
        public void SetPosition(float x, float y)
        {
            TransformModel.PositionX = x;
            TransformModel.PositionY = y;
        }
    }
}
