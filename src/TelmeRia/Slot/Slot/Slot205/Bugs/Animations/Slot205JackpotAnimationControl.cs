/*
 * Drives the jackpot animation scene object through its state machine. It posts event names built
 * from a color string. ShowJackpot and ShowDefault put the color into their name patterns and
 * return an interval action that completes once the posted state has played, so callers can
 * sequence them with other actions. Hide posts the plain default event and returns nothing to wait
 * on.
 */
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using MigrationExtensions = ReelsEngine.V2ToV3Migration.GameComponentExtensions;

namespace TelmeRia.Slot.Slot.Slot205.Bugs.Animations
{
    [NotUniquePerMoment(5)]
    [SlotResource("slot/animations/jackpots/scene.object")]
    public class Slot205JackpotAnimationControl : UiControl
    {
        /// <summary>
        /// The color is inserted verbatim and is not normalized, so ShowJackpot(c) posts
        /// jackpot_c_anim and ShowDefault(c) posts default_c_anim.
        /// </summary>
        private const string JackpotStatePatternId = "jackpot_{0}_anim";
        private const string DefaultStatePatternId = "default_{0}_anim";

        public Slot205JackpotAnimationControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        public AbstractIntervalAction ShowJackpot(string color)
        {
            return MigrationExtensions.PostStateMachineEventAndWait(_sceneObject, string.Format(JackpotStatePatternId, color));
        }
        
        public AbstractIntervalAction ShowDefault(string color)
        {
            return MigrationExtensions.PostStateMachineEventAndWait(_sceneObject, string.Format(DefaultStatePatternId, color));
        }

        public void Hide()
        {
            _sceneObject.PostStateMachineEvent("default");            
        }
    }
}
