using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Plays the machine's welcome sound, the node "welcom_sound" of the sounds scene, once the
    /// slot has started. A machine with no such sound starts silently.
    /// </summary>
    public class WelcomeSoundComponent : EnvironmentComponent
    {
        protected const string WelcomeSoundId = "welcom_sound";

        protected ResponseWrapper _responseWrapper;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _responseWrapper = context.ResponseWrapper;
        }

        public override void OnSlotStarted()
        {
            base.OnSlotStarted();
            Utils.PlaySound(Utils.GetSoundWrapper(GetWelcomeSound()));
        }

        protected virtual GameComponent GetWelcomeSound()
        {
            return MachineEnvironment.SoundsScene.BfSearch<GameComponent>(WelcomeSoundId);
        }
    }
}
