using Slots.Common.API.Model.Machine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.SoundsComponents
{
    /// <summary>
    /// The random slot sounds of a machine that says itself when one plays: its condition
    /// "RandomSoundPlay" on the spin's response takes the place of the default win-over-bet rule.
    /// </summary>
    public class ConditionalRandomSlotSoundComponent : RandomSlotSoundsComponent
    {
        private readonly ICondition<SpinResponse> _randomSoundPlay;

        public ConditionalRandomSlotSoundComponent(IConditionProvider conditionProvider)
        {
            _randomSoundPlay = conditionProvider.GetGenericCondition<SpinResponse>("RandomSoundPlay");
        }

        protected override bool IsCanRun(SpinResult response)
        {
            return _randomSoundPlay.IsSatisfied(CurrentResponse);
        }
    }
}
