/*
 * Plays one wheel bonus round for Slot249. StartAsync creates the wheel control and adds it under
 * the holder node. ProcessNextAsync requests a fortune result, spins the wheel to the selected
 * sector and turns the prize into either a jackpot win or a free-spin count. EndAsync removes the
 * control from the holder. Cancellation is checked both before and after the request, and an empty
 * result is returned in either case. While the wheel spins, the processor watches state changes
 * and starts the cursor drop when the state with index 3 begins.
 */
using System;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using Slots.Common.Slot.Model;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Events.Jackpot;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Slot.Slot221.Wheel;
using TelmeRia.Slot.Slot.Slot249.Wheel;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.SectorContent;
using JackpotEvents = TelmeRia.Shared.Slot.Events.Jackpot.JackpotEvents;

namespace TelmeRia.Slot.Slot.Slot249.Bonus
{
    public class Slot249InGameBonusProcessor : InGameBonusProcessor<Slot221BonusResponse, object, Slot249BonusItemResult>
    {
        private readonly ContainerNode _holder;
        private readonly SlotUiControlFactory _controlFactory;
        private readonly Slot249CustomConfig _config;
        /// <summary>
        /// Set in StartAsync and read by CreateController, ProcessNextAsync and EndAsync, so
        /// StartAsync must run first.
        /// </summary>
        private Slot249WheelUiControl _wheelUiControl;

        public Slot249InGameBonusProcessor(
            ISlotRequestFacade requestFacade,
            IGameService gameService,
            IEventAggregator eventAggregator,
            MinigameStartParams startParams,            
            System.Threading.CancellationToken cts,
            ContainerNode holder,
            SlotUiControlFactory controlFactory, Slot249CustomConfig config)
            : base(requestFacade, gameService, eventAggregator, startParams, cts)
        {
            _holder = holder;
            _controlFactory = controlFactory;
            _config = config;
        }

        private Slot249WheelControllerFacade CreateController()
        {
            // The start response's bonus id is used as the level. It goes both to the sector
            // selector and to the controller.
            int bonusLevel = StartResponse.BonusUniqeId;

            var controller = new Slot249WheelControllerFacade(
                _wheelUiControl.FramePulse,
                _config.WheelConfig,  
                _wheelUiControl,
                new Slot221WheelNameConvention(),
                new Slot249WheelSectorSelector(_config.WheelConfig, bonusLevel),
                StartResponse.bonusPrizeMessages,
                StartResponse.bonusGamePrizes,
                bonusLevel);

            // Initialized before it is returned, so the caller can call Start on it right away.
            controller.Initialize();
            return controller;
        }

        public override async Task StartAsync()
        {
            await base.StartAsync();

            // When the start request was cancelled, no wheel control is created.
            if (ResponseTokenSource.IsCancellationRequested)
                return;
                   
            _wheelUiControl = await _controlFactory.CreateAndInitializeAsync<Slot249WheelUiControl>();
            _holder.AddChild(_wheelUiControl);
        }

        public override async Task<Slot249BonusItemResult> ProcessNextAsync(object item)
        {
            long winAmount = 0;
            int freeSpinsCount = 0;

            if (CancelSource.IsCancellationRequested)
                return Slot249BonusItemResult.CreateEmpty();
            
            _wheelUiControl.Reset();
                        
            // The server's chosen sector id comes back in userSelection.
            var response = await DoRequestAsync(0, BonusAction.Fortune);
            
            if (ResponseTokenSource.IsCancellationRequested)            
                return Slot249BonusItemResult.CreateEmpty();
            
            _wheelUiControl.SetLevel(StartResponse.BonusUniqeId);
            _wheelUiControl.Show();
            
            var controller = CreateController();
            // The wheel gets its stop target up front, and the prize message is the one whose id
            // equals that same selection.
            controller.Start(response.userSelection);            
            var message = response.GetPrizeMessage<Slot221BonusPrizeMessage>(i => i.id == response.userSelection);
            // Subscribed after Start and before the wait. It is removed once the win animation
            // ends, so the handler does not outlive this round.
            controller.StateChanged += OnStateChanged;            
            var sector = await controller.WaitStopAsync();  
            // The sector's win animation is awaited before its amount is used.
            await (sector.Content as IWheelSectorContentWithAnimation).TriggerWinAsync();
            controller.StateChanged -= OnStateChanged;

            // A jackpot prize adds the sector amount to the win and posts a Grand jackpot event,
            // then waits for that event's task. Any other prize type reads the sector amount as a
            // free-spin count.
            if (message.type == Slots.Common.API.Model.Machine.BonusPrizeType.jackpot)
            {
                winAmount += sector.Content.WinAmount;
                var @event = new JackpotEvents.Won(new JackpotItem(0, Shared.Slot.Components.Jackpot.NamedJackpot.Grand)
                {
                    WinAmount = winAmount
                }, 1);

                EventAggregator.SendMessage(@event);
                await @event.Task;
            }
            else
            {
                // For example, a sector amount of 10 gives 10 free spins and no coin win.
                freeSpinsCount = (int)sector.Content.WinAmount;
            }
            
            controller.Dispose();

            // The mode id is the message id only for free-spin prizes and is 0 otherwise, so a
            // jackpot round reports mode 0 with 0 spins.
            int freeSpinModeId = message.type == Slots.Common.API.Model.Machine.BonusPrizeType.freeSpins ? message.id : 0;
            // The server's NextBonus flag decides whether the controller queues another round.
            return new Slot249BonusItemResult(winAmount, freeSpinModeId, freeSpinsCount, response.NextBonus);
        }

        public override Task EndAsync()
        {
            // Removes the control that StartAsync added.
            _holder.RemoveChild(_wheelUiControl, ComponentRemoveMode.ByReparent);
            return Task.CompletedTask;
        }

        private void OnStateChanged(IWheelState state)
        {
            // Index 3 is the index Slot249WheelStateBuilder gives its final rotation state.
            if (state.Index != 3)
                return;

            StartCursorAnticipation(state.Duration);
        }

        private void StartCursorAnticipation(int stateDuration)
        {
            var dropAction = _wheelUiControl.CursorController.GetDropAction();
            // Waits for the state's duration, with negative values clamped to 0, and then plays
            // the drop; a duration of 500 delays the drop by 500.
            _wheelUiControl.StartAction(new ParallelInterval(
                new SequenceInterval(
                    new EmptyIntervalAction(Math.Max(0, stateDuration)),
                    dropAction)));
        }
    }
}
