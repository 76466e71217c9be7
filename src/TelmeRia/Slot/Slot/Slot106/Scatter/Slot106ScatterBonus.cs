/*
 * Runs the scatter bonus as a wheel mini-game. It creates the popup, initialises it with the
 * sector count and offset, announces it, shows it and waits for the spin press. The press value
 * goes into the scatter request. The server's Choose index then selects both the ScatterInfo that
 * is returned and the sector the wheel stops on. The popup is closed and a closed message is sent
 * before the result carries that info and the progressive prize back.
 */
using System;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot106.Scatter.Popup;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V2.Widgets;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Machine;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot106.Scatter
{
    class Slot106ScatterBonus : ProgressBonus
    {
        private readonly int _sectors;
        private readonly int _offset;
        private readonly SlotPopupController _popupController;

        public Slot106ScatterBonus(IEventAggregator eventAggregator, int sectorsCount, int offset) : base(eventAggregator)
        {
            _sectors = sectorsCount;
            _offset = offset;
            _popupController = new SlotPopupController(eventAggregator);
        }

        private async Task<Slot106ScatterPopup> CreateScatterPopupAsync()
        {
            var popup = await UiControlFactory.CreateAndInitializeAsync<Slot106ScatterPopup>();
            popup.Init(_sectors, _offset);
            return popup;
        }

        public override async Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            var popup = await CreateScatterPopupAsync();

            EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();

            // Not awaited, so waiting for the button starts while the popup is still being shown.
            _popupController.ShowAsyncV3(popup);
            var resultIndex = await popup.WaitForResultAsync();
            var scatterResponse = await MiniGameRequestor.SendScatterRequestAsync(resultIndex);

            // A null response closes the popup and sends the closed message before throwing
            // OperationCanceledException, so the popup does not stay open.
            if (scatterResponse == null)
            {
                popup.Close();
                EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
                throw new OperationCanceledException("response is null");
            }

            var bonus = scatterResponse.ScatterInfos[scatterResponse.Choose];
            await popup.ShowResultAsync(scatterResponse.Choose, bonus.Bonus);
            popup.Close();

            EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();

            return new ProgressBonusResult()
            {
                ScatterInfo = bonus,
                ProgressivePrize = scatterResponse.ProgressivePrize
            };

        }
    }
}
