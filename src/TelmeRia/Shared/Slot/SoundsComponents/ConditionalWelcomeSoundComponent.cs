using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.SoundsComponents
{
    /// <summary>
    /// The welcome sound of a machine that says itself when it plays: the sound plays only when the
    /// slot starts in its regular spins (its condition "IsRegularSpins"), not when it starts back
    /// into free spins, respins or a bonus. Given a scene provider and a sound id, it plays that node of
    /// the provider's sound scene.
    /// </summary>
    public class ConditionalWelcomeSoundComponent : WelcomeSoundComponent
    {
        private readonly IConditionProvider _conditionProvider;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly string _soundId;

        public ConditionalWelcomeSoundComponent(IConditionProvider conditionProvider)
        {
            _conditionProvider = conditionProvider;
        }

        public ConditionalWelcomeSoundComponent(IConditionProvider conditionProvider, ISlotSceneProvider sceneProvider, string soundId)
            : this(conditionProvider)
        {
            _sceneProvider = sceneProvider;
            _soundId = soundId;
        }

        public override void OnSlotStarted()
        {
            if (_conditionProvider.GetCondition<ICondition>("IsRegularSpins").IsSatisfied())
                base.OnSlotStarted();
        }

        protected override GameComponent GetWelcomeSound()
        {
            return _sceneProvider == null ? base.GetWelcomeSound() : _sceneProvider.SoundScene.BfSearch<GameComponent>(_soundId);
        }
    }
}
