/*
 * Registers named spin-response conditions with the condition provider: free-spins retrigger,
 * expanded icons with a non-scatter win, and the start of free spins. Each condition compares the
 * current response with the previous one, which may be null. The key "IsFreeSpinsReTrigger" is
 * registered twice with different logic.
 */
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons;
using JetBrains.Annotations;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot288.Conditions
{
    public class Slot288ConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot288ExpandedIconCalculator _expandedIconCalculator;

        public Slot288ConditionRegistrar(
            IResponseProvider<SpinResponse> responseProvider,
            Slot288ExpandedIconCalculator expandedIconCalculator
        )
        {
            _responseProvider = responseProvider;
            _expandedIconCalculator = expandedIconCalculator;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            // True while free spins are active and the current response is a scatter; this
            // condition is bound to the response provider instead of taking responses directly.
            conditionProvider.RegisterCondition(
                key: "IsFreeSpinsReTrigger",
                condition: new IsFreeSpins<SpinResponse>()
                    .And(new FuncCondition<SpinResponse, SpinResponse>((current, prev)
                        => current.IsScatter))
                    .ToResponseCondition()
                   .WrapWithProvider(_responseProvider)
            );

            conditionProvider.RegisterCondition(
            key: "HasExpandedIcons",
                condition: new ResponseFuncCondition<SpinResponse>((current, prev) =>
                    _expandedIconCalculator.ContainsExpandedIcons(current) &&
                    !current.WinLines.IsNullOrEmpty() && current.WinLines.Count(w => w.IsScatter) != current.WinLines.Count
                )
            );

            conditionProvider.RegisterCondition(
                key: "BeginFreeSpins",
                condition: new ResponseFuncCondition<SpinResponse>((current, prev) =>
                {
                    // Only responses whose freeSpinModeId is 1 can start free spins.
                    if (current.freeSpinModeId != 1) return false;
                    int? prevFreeSpinModeId = prev?.freeSpinModeId;
                    int currentFreeSpinModeId = current.freeSpinModeId;
                    // A null prev gives a null id, which is never equal to 1, so the first
                    // response counts as a start. A prev already in mode 1 counts only when its
                    // FreeSpins list is empty.
                    return prevFreeSpinModeId != currentFreeSpinModeId ||
                           prev.freeSpinModeId == 1 && prev.FreeSpins.Count == 0;
                })
            );

            conditionProvider.RegisterCondition(
                key: "IsFreeSpinsReTrigger",
                condition: new ResponseFuncCondition<SpinResponse>((current, prev)
                    => prev != null && prev.freeSpinModeId == 1 && prev.FreeSpins.Count > 0 && current.IsScatter)
            );
        }
    }
}
