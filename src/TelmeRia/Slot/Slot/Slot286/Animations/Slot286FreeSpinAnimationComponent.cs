/*
 * Before the base class builds the free-spin slot stop action, rewrites the inherited response
 * holder through the modifier. Because the rewrite comes first, the stop action is created from
 * the modified reels.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot286.Animations
{
    internal class Slot286FreeSpinAnimationComponent : MultiEngineFreeSpinAnimationComponent
    {
        private readonly Slot286ResponseHolderModifier _responseHolderModifier;

        public Slot286FreeSpinAnimationComponent(Slot286ResponseHolderModifier responseHolderModifier)
        {
            _responseHolderModifier = responseHolderModifier;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response,
                                                                       ISpinConfig spinConfig,
                                                                       IReelSoundModel soundModel)
        {
            _responseHolderModifier.Modify(_responseHolder);

            return base.CreateSlotStopAction(response, spinConfig, soundModel);
        }
    }
}
