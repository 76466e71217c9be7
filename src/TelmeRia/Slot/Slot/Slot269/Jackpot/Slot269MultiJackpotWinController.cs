/*
 * Builds one chained animation for every jackpot won on the current spin. Wins come from the data
 * provider; for each one, the matching panel item plays its win and the respin win storage is
 * updated by the jackpot value. After a configured pause the jackpot popup shows, and a second
 * pause follows before the next jackpot. With no wins, a zero-length empty action is returned.
 */
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot269.Config;
using TelmeRia.Slot.Slot.Slot269.Respin;
using TelmeRia.Shared.Slot.Components.Jackpot;
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine.Jackpot;

namespace TelmeRia.Slot.Slot.Slot269.Jackpot
{
    public class Slot269MultiJackpotWinController
    {
        private readonly Slot269JackpotConfig _config;
        private readonly IJackpotPanel<Slot253JackpotPanelItem> _panel;
        private readonly ISlot269JackpotMultiWinProvider _dataProvider;
        private readonly ISlot269RespinPopupController _popupController;
        private readonly Slot269RespinWinStorageController _winController;

        public Slot269MultiJackpotWinController(IJackpotPanel<Slot253JackpotPanelItem> panel,ISlot269JackpotMultiWinProvider dataProvider,
                                                ISlot269RespinPopupController popupController, Slot269RespinWinStorageController winController,Slot269JackpotConfig config )
        {
            _panel = panel;
            _config = config;
            _dataProvider = dataProvider;
            _winController = winController;
            _popupController = popupController;
        }

        public AbstractIntervalAction GetWinAnimation()
        {
            var jackpotResult = _dataProvider.GetJackpotsWon();

            if (jackpotResult.IsNullOrEmpty())
            {
                return new EmptyIntervalAction(0f);
            }

            var action = new List<AbstractIntervalAction>();

            foreach (var jackpot in jackpotResult)
            {
                // The panel is indexed by jackpot id, so every won id must exist on the panel.
                var jackpotItem = _panel[jackpot.Id];
                var winAction = jackpotItem.GetWinAction();
                var delay = new EmptyIntervalAction(_config.JackpotWinDelay);
                var popupAction = _popupController.GetJackpotPopupAction(jackpot.Id);
                var delayPopup = new EmptyIntervalAction(_config.BeforeJackpotPopupDelay);
                var updateJackpot = _winController.GetUpdateAction(jackpot.Value);

                // Runs strictly in order, so the stored win rises only after the panel's win
                // effect finishes, and the popup waits for BeforeJackpotPopupDelay.
                var sequenceInterval = new SequenceInterval(winAction, updateJackpot, delayPopup, popupAction, delay);
                action.Add(sequenceInterval);
            }

            // Two wins give two full sequences played back to back, each with both of its delays.
            return new SequenceInterval(action);
        }
    }
}
