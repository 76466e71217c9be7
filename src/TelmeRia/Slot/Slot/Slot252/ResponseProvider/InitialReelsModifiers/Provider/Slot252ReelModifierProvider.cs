/*
 * Picks the initial-reels modifier for a start-game response. Four modifiers (regular, free spins,
 * respins and giant respins) are built once from the shared config. Each is paired with a
 * condition from the condition provider. GetModifier returns the first modifier whose condition
 * accepts the response.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Conditions;
using TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Modifiers;
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;
using TelmeRia.Slot.SlotCommon.Slot252;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Provider
{
    public class Slot252ReelModifierProvider : ISlot252ReelModifierProvider
    {
        /// <summary>
        /// Order matters. First returns the earliest accepted entry, so when several conditions
        /// hold, the modifier added earlier wins.
        /// </summary>
        private readonly List<Slot252InitialReelsModifierBase> _reelModifiers =
            new List<Slot252InitialReelsModifierBase>();

        public Slot252ReelModifierProvider(Slot252Config config, IConditionProvider conditionProvider)
        {
            _reelModifiers.Add(new Slot252RegularInitialReelsModifier(config,
                conditionProvider.GetGenericCondition<SpinResponse>(Slot252ConditionConstants.RegularSpinsActive)));
            _reelModifiers.Add(new Slot252FreeSpinInitialReelsModifier(config,
                conditionProvider.GetGenericCondition<SpinResponse>(Slot252ConditionConstants.FreeSpinsActive)));
            _reelModifiers.Add(new Slot252RespinInitialReelsModifier(config,
                conditionProvider.GetGenericCondition<SpinResponse>(Slot252ConditionConstants.ReSpinsActive)));
            _reelModifiers.Add(new Slot252GiantRespinInitialReelsModifier(config,
                conditionProvider.GetGenericCondition<SpinResponse>(Slot252ConditionConstants.GiantReSpinsActive)));
        }

        public IViewReelsModifier GetModifier(SpinResponse response)
        {
            // LINQ First throws InvalidOperationException when no condition accepts the response.
            // There is no default modifier.
            return _reelModifiers.First(x => x.IsAccepted(response));
        }
    }
}
