/*
 * Drives one wheel bonus round. StartAsync lets the base start the bonus, then creates the wheel
 * control, adds it to the holder and shows the free-spin counter when the start response grants
 * spins. ProcessNextAsync loops spin by spin. On each pass it requests a start action and builds a
 * wheel controller aimed at the server's selection. It then plays the win animation, adds
 * non-extra-spin winnings and announces jackpots. Between spins it awaits the spin-again popup,
 * and on the last spin it reports whether a follow-up bonus exists. EndAsync removes the wheel
 * control, so the three calls belong in that order on one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelNetAPI.V2;
using TelmeRia.Core.ReelNetAPI.V3;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.Events.Jackpot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Slot.Slot221.Wheel;
using TelmeRia.Slot.Tools;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.SectorContent;
using Monosyne.Actions;
using TelmeRia.Shared.Slot.Common.Events;
using Monosyne.Ext;
using Newtonsoft.Json.Linq;
using Slots.Common.API.Model.Machine;
using Slots.Common.Console;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using Slots.Common.Slot.Model;
using Slots.Common.Utils;
using Slots.Common;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame;
using static TelmeRia.BonusLevelResponseExtensions;
using TelmeRia.Shared.Slot.Config;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot221
{
    using IJackpotDataProvider = TelmeRia.Shared.Slot.Components.Jackpot.IJackpotDataProvider;
    
    public class Slot221InGameBonusProcessor : InGameBonusProcessor<Slot221BonusResponse, object, Slot221BonusItemResult>
    {
        /// <summary>
        /// Caps the random cursor delay at a quarter of the spinning state's length; for example, a
        /// 2000 ms state gives Random.Next(0, 500), so the delay falls in 0..499 ms.
        /// </summary>
        const float DelayDurationReduceFactor = 0.25f;
        
        private readonly int _currentLevel;
        private readonly ContainerNode _holder;
        private readonly Slot221BonusFreeSpinCounterController _counter;
        private readonly TelmeRia.Shared.SlotUiControlFactory _controlFactory;
        private readonly Slot221SpinAgainPopupController _popupController;
        private readonly Slot221CustomConfig _config;
        private readonly IJackpotDataProvider _dataProvider;
        
        /// <summary>
        /// Maps start-round bonus ids to wheel levels; the constructor's indexer throws
        /// KeyNotFoundException for any StartRound other than these keys.
        /// </summary>
        private readonly IDictionary<int, int> _bonusIdToLevel = new Dictionary<int, int>
        {
            {28, 1},
            {29, 2},
        };

        private readonly Random _random = new Random();
        
        private Slot221WheelUiControl _wheelUiControl;
        
        public Slot221InGameBonusProcessor(
            ISlotRequestFacade requestFacade,
            IGameService gameService,
            IEventAggregator eventAggregator,
            MinigameStartParams startParams,
            CancellationToken cts,
            ContainerNode holder,
            Slot221BonusFreeSpinCounterController counter,
            TelmeRia.Shared.SlotUiControlFactory controlFactory,
            Slot221SpinAgainPopupController popupController, 
            IJackpotDataProvider dataProvider,
            Slot221CustomConfig config)
            : base(requestFacade, gameService, eventAggregator, startParams, cts)
        {
            _holder = holder;
            _counter = counter;
            _controlFactory = controlFactory;
            _popupController = popupController;
            _config = config;
            _dataProvider = dataProvider;
            // The level is fixed at construction; for example, StartRound 29 gives level 2, which
            // is used for the wheel's look, the controller and jackpot Won events.
            _currentLevel = _bonusIdToLevel[startParams.StartRound];
        }

        public override async Task StartAsync()
        {
            await base.StartAsync();

            if (ResponseTokenSource.IsCancellationRequested)
            {
                return;
            }
            
            _wheelUiControl = await _controlFactory.CreateAndInitializeAsync<Slot221WheelUiControl>();
            _holder.AddChild(_wheelUiControl);

            // The counter appears at start only when the starting response already grants free
            // spins; otherwise it first appears when an extra-spins prize lands.
            if (StartResponse.FreeSpinsCount > 0)
            {
                await _counter.ShowFreeSpinsAsync(StartResponse.FreeSpinsCount);
            }
        }

        public override async Task<Slot221BonusItemResult> ProcessNextAsync(object item)
        {
            var winAmount = 0L;
            var isNextBonusAvailable = false;
            var nextBonusId = 0;

            bool isLast;
            int freeSpinsCount;
            do
            {
                // Checked at the top of every spin, so a cancellation between spins returns an
                // empty result and drops any win total gathered so far.
                if (CancelSource.IsCancellationRequested)
                {
                    // Return empty item in case of cancellation
                    return Slot221BonusItemResult.CreateEmpty();
                }
                
                _wheelUiControl.Reset();

                // Each spin is its own server request; its response supplies userSelection, the
                // free-spin count, the last-spin flag and the follow-up bonus fields read below.
                var response = await DoRequestAsync(0, BonusAction.Start);

                if (ResponseTokenSource.IsCancellationRequested)
                {
                    // Return empty item in case of cancellation
                    return Slot221BonusItemResult.CreateEmpty();
                }
                                                                                            
                _wheelUiControl.SetLevel(_currentLevel);
                _wheelUiControl.Show();

                var controller = CreateController();
                // The controller receives the server's selection before spinning, and the prize
                // message below is looked up by that same id.
                controller.Start(response.userSelection);

                var message = response.GetPrizeMessage<Slot221BonusPrizeMessage>(i => i.id == response.userSelection);

                // Subscribed after Start and removed before Dispose, so each spin's controller
                // reports state changes to this processor only while its own spin runs.
                controller.StateChanged += this.OnStateChanged;
                var sector = await controller.WaitStopAsync();
                
                // The win animation plays only for sector content that supports it; for an
                // extra-spins prize the counter update runs at the same time, and both finish
                // before the loop goes on.
                if (sector.Content is IWheelSectorContentWithAnimation animatable)
                {
                    Task delayTask = message.type == BonusPrizeType.EXTRA_SPINS 
                        ? _counter.ShowFreeSpinsAsync(response.FreeSpinsCount) 
                        : Task.CompletedTask;
                    
                    await Task.WhenAll(animatable.TriggerWinAsync(), delayTask);
                }

                controller.StateChanged -= this.OnStateChanged;

                // Extra-spin sectors add no money; for example, spins landing 100, extra spins and
                // 50 give a win amount of 150.
                if (message.type != BonusPrizeType.EXTRA_SPINS)
                {
                    winAmount += sector.Content.WinAmount;    
                }

                controller.Dispose();
                
                isLast = response.IsLast();
                // Only the latest response's free-spin count survives the loop, so the result
                // carries the value from the last spin.
                freeSpinsCount = response.FreeSpinsCount;

                // A jackpot prize sends a Won event for the message's jackpot id at this round's
                // level and waits for the event's task before the next step.
                if (message.type == BonusPrizeType.JACKPOT)
                {
                    var evt = new JackpotEvents.Won(_dataProvider.GetJackpotItemById(message.jackpotId), _currentLevel);
                    EventAggregator.SendMessage(evt);
                    await evt.Task;
                }
                
                // On the last spin the extra-win event is sent and the follow-up bonus fields are
                // read; the counter stays visible when another bonus follows. Otherwise the popup
                // is awaited before the next spin's request.
                if (isLast)
                {
                    EventAggregator.SendMessage(new SlotEvents.BonusExtraWin(response.winType));
                    
                    isNextBonusAvailable = response.NextBonus;
                    nextBonusId = response.NextBonusId;
                    
                    if (!isNextBonusAvailable)
                    {
                        _counter.Hide();
                    }
                }
                else
                {
                    await _popupController.ShowPopupAsync();
                }
                
            } while (!isLast);

            // isNextBonusAvailable and nextBonusId stay false and 0 unless the last spin set them.
            return new Slot221BonusItemResult(winAmount, isNextBonusAvailable, nextBonusId, freeSpinsCount);
        }

        /// <summary>
        /// Only the wheel state with index 3 starts the cursor anticipation, timed by that state's
        /// duration; the controller decides which state has that index.
        /// </summary>
        private void OnStateChanged(IWheelState state)
        {
            if (state.Index == 3)
            {
                StartCursorAnticipation(state.Duration);
            }
        }

        /// <summary>
        /// Each spin gets a new controller built from the start response's prize data rather than
        /// the per-spin response, and it is initialized before it is returned.
        /// </summary>
        private Slot221WheelControllerFacade CreateController()
        {
            var controller = new Slot221WheelControllerFacade(
                _wheelUiControl.FramePulse, 
                _config.WheelConfig,
                _wheelUiControl,
                new Slot221WheelNameConvention(),
                new Slot221WheelSectorSelector(_config.WheelConfig),
                StartResponse.bonusPrizeMessages,
                StartResponse.bonusGamePrizes,
                _currentLevel);

            controller.Initialize();

            return controller;
        }

        /// <summary>
        /// Starts cursor anticipation at a random time before the spin wheel slows down.
        /// </summary>
        /// <param name="stateDuration">Duration of the spinning state in milliseconds.</param>
        private void StartCursorAnticipation(int stateDuration)
        {
            var dropAction = _wheelUiControl.CursorController.GetDropAction();
            var delay = _random.Next(0, (int) (stateDuration * DelayDurationReduceFactor));

            // Two timelines run in parallel: the cursor goes idle after the random delay, and the
            // drop action is placed to end with the state. For example, a 3000 ms state with a 400
            // ms drop waits 2600 ms before dropping while idle starts in 0..749 ms; Math.Max turns
            // the wait into zero when the drop is longer than the state.
            _wheelUiControl.StartAction(
                new ParallelInterval(
                    new SequenceInterval(                                                
                        new EmptyIntervalAction(delay),
                        new FuncIntervalAction(_wheelUiControl.CursorController.ToIdle, true)),
                    new SequenceInterval(
                        new EmptyIntervalAction(Math.Max(0f, stateDuration - dropAction.DurationInMilliseconds)),
                        dropAction)));
        }

        public override Task EndAsync()
        {
            // Only detaches the wheel from the holder; the counter was already hidden in
            // ProcessNextAsync when no follow-up bonus exists.
            _holder.RemoveChild(_wheelUiControl);
            return Task.CompletedTask;
        }
    }
}
