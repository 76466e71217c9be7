/*
 * After a walking-wild run ends with a collapsing win, shows a popup with that win, choosing the
 * page from the first entries of reels 0 and 5. It then sends a win message and a balance update
 * for the same amount. Run holds the runner's awaiter until the popup closes or is cancelled.
 */
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using Monosyne.Components;
using Slots.Common;
using System;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    class Slot214RespinWinComponent : SlotComponent, IRunnerComponent
    {
        private readonly IConditionProvider _conditionProvider;
        private const int HerPageId = 0;
        private const int HisPageId = 1;
        private const int BothPageId = 2;
        private ICondition<Core.ReelNetAPI.SpinResponse> _condition;
        private SlotPopupController _slotPopupController;
        public Slot214RespinWinComponent(IConditionProvider conditionProvider)
        {
            _conditionProvider = conditionProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            _condition = _conditionProvider.GetCondition<ICondition<Core.ReelNetAPI.SpinResponse>>(Slot214Constants.WalkingWildActive);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // Because && binds tighter than ||, Run is skipped when there is no positive
            // collapsing win, when the previous response had free spins, or when the walking wild
            // did not just end.
            if (CurrentResponse.CollapsingWinAmount <= 0 || PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 || !IsWalkingWildEnd()) return;
            awaiter.AddRef();
            try
            {
                var win = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot214RespinsWinPopup>();
                win.SetWin(CurrentResponse.CollapsingWinAmount);
                win.SetPage(GetActivePageId());
                await _slotPopupController.ShowAsyncV3(win);
            }
            catch (OperationCanceledException)
            {
            }
            // Reached after either a normal close or a cancelled popup, so the win and balance
            // update are sent in both cases.
            UpdateBalance(CurrentResponse.CollapsingWinAmount);
            awaiter.Release();
        }

        private void UpdateBalance(long winAmount)
        {
            // The win is sent asynchronously, while the balance update is sent synchronously.
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(winAmount));
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.UpdateUserBalance(winAmount));
        }

        private bool IsWalkingWildEnd()
        {
            // True only on the spin where the condition goes from satisfied to unsatisfied.
            return _condition.IsSatisfied(PreviousResponse) && !_condition.IsSatisfied(CurrentResponse);
        }

        private int GetActivePageId()
        {
            // Reel 0 is checked first, so icon 16 on both reels gives HerPageId; icon 16 on
            // neither gives BothPageId.
            if (CurrentResponse.ViewReels[0][0] == 16) return HerPageId;
            if (CurrentResponse.ViewReels[5][0] == 16) return HisPageId;
            return BothPageId;
        }
    }
}
