/*
 * Runs the Slot236 scatter pick bonus inside the slot scene as two picks: first free spins, then
 * wild count. StartAsync creates the popup, adds it to the given container and ties its removal to
 * cancellation. ProcessNextAsync either waits for a free-spins pick or takes it from the start
 * response's first value, then resets the popup and waits for a wilds pick. Each pick is sent as a
 * Pick_levelItem request, its prize and the other items' prizes are shown, and the matching
 * counter is set. EndAsync or cancellation removes the popup.
 */
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Counters;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Slot.Slot236.Scatter;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Helpers;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using Slots.Common.Slot.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot236.Bonus
{
    public class Slot236InGameBonusProcessor : InGameBonusProcessor<BonusLevelResponse<Slot236BonusPrizeMessage>, object, object>
    {
        private readonly SlotUiControlFactory _factory;
        private readonly ContainerNode _container;

        private readonly ICounter _fsCounter;
        private readonly ICounter _wildsCounter;

        /// <summary>
        /// Null until StartAsync creates it; every later step uses it.
        /// </summary>
        private Slot236ScatterBonusPopup _popup;

        /// <summary>
        /// Disposed each time the popup is removed, so a cancellation after EndAsync does not run
        /// RemovePopup a second time.
        /// </summary>
        private CancellationTokenRegistration _registration;

        public Slot236InGameBonusProcessor(
            ISlotRequestFacade requestFacade,
            IGameService gameService,
            IEventAggregator eventAggregator,
            MinigameStartParams startParams,
            SlotUiControlFactory factory, 
            ContainerNode container, 
            CancellationToken slotToken,
            ICounter fsCounter,
            ICounter wildsCounter)
            : base(requestFacade, gameService, eventAggregator, startParams, slotToken)
        {
            _factory = factory;
            _container = container;
            _fsCounter = fsCounter;
            _wildsCounter = wildsCounter;
        }

        public override async Task StartAsync()
        {
            await base.StartAsync();

            // Checked after the base start, so a bonus cancelled by then creates no popup.
            CancelToken.ThrowIfCancellationRequested();

            _registration = CancelToken.Register(RemovePopup);
            _popup = await _factory.CreateAndInitializeAsync<Slot236ScatterBonusPopup>();

            _container.AddChild(_popup);
        }

        public override async Task<object> ProcessNextAsync(object item)
        {
            CancelToken.ThrowIfCancellationRequested();

            // Empty values means the player must still pick free spins. Otherwise the first value
            // is read as a prize id, and the counter is set from it without a request.
            if (StartResponse.values.IsNullOrEmpty())
            {
                // The add and remove lambdas let the helper subscribe for a single
                // FreeSpinsItemSelected raise, and CancelSource's token ends the wait.
                var data = await TaskHelpers.FromEvent<Slot236ScatterBonusPickItem>(
                        e => _popup.FreeSpinsItemSelected += e, e => _popup.FreeSpinsItemSelected -= e, CancelSource.Token);
                await ProcessSelectedItemAsync(data, _fsCounter);
            }
            else
            {
                _fsCounter.Show();
                var value = GetPrizeValue(GetMessage(StartResponse.values[0]));
                _fsCounter.SetCount(value);
            }

            // The same popup is reused for the second, wild-count pick.
            await _popup.ResetToWildAsync();

            CancelToken.ThrowIfCancellationRequested();

            var prize = await TaskHelpers.FromEvent<Slot236ScatterBonusPickItem>(
                    e => _popup.WildsCountSelected += e, e => _popup.WildsCountSelected -= e, CancelSource.Token);
            await ProcessSelectedItemAsync(prize, _wildsCounter);

            CancelToken.ThrowIfCancellationRequested();

            // The processor has no result, so Unit.Nothing is returned.
            return Unit.Nothing;
        }

        private async Task ProcessSelectedItemAsync(Slot236ScatterBonusPickItem result, ICounter counter)
        {
            // Sends the picked item's index. The response gives the won prize in levelAmount and
            // the other items' prizes in icons.
            var response = await DoRequestAsync(result.Index, BonusAction.Pick_levelItem);

            CancelToken.ThrowIfCancellationRequested();

            // levelAmount is a prize id, not an amount: it is looked up among the start response's
            // prize messages.
            var message = GetMessage((int) response.levelAmount);
            result.Value = GetPrizeValue(message);
            await result.WinAsync();

            var actions = new List<Task>();

            // Each icons entry is likewise a prize id, mapped in order to a value.
            var values = response.icons
                .Select(i => GetMessage((int)i))
                .Select(GetPrizeValue)
                .ToList();

            var items = _popup.Items
                .Where(i => i.Index != result.Index)
                .ToList();

            // Pairs items and values by position up to the shorter list. With 5 items, 4 remain
            // after excluding the pick; if icons holds 3 ids, the fourth item keeps its value and
            // is not dimmed.
            var length = Math.Min(items.Count, values.Count);

            for (var i = 0; i < length; i++)
            {
                items[i].Value = values[i];
                actions.Add(items[i].DimAsync());
            }

            // All reveals run together, and the counter is shown only after every dim has
            // finished.
            await Task.WhenAll(actions);

            counter.Show();
            counter.SetCount(result.Value);
        }

        private int GetPrizeValue(Slot236BonusPrizeMessage message)
        {
            var rewardValue = 0;
            // Only free-spin and credit prizes have a value; any other type yields 0.
            switch (message.type)
            {
                case BonusPrizeType.FreeSpins:
                    rewardValue = message.FreeSpinsNumber;
                    break;
                case BonusPrizeType.Credits:
                    rewardValue = message.Value;
                    break;
            }
            return rewardValue;
        }

        private Slot236BonusPrizeMessage GetMessage(int id)
        {
            return StartResponse.GetPrizeMessage<Slot236BonusPrizeMessage>(i => i.id == id);
        }

        public override Task EndAsync()
        {
            RemovePopup();
            return Task.CompletedTask;
        }

        private void RemovePopup()
        {
            _registration.Dispose();
            _container.RemoveChild(_popup);
        }
    }
}
