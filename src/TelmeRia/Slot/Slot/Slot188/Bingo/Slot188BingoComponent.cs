/*
 * Runs Slot188's bingo side feature. At start it reads the bingo tickets and two progressive
 * states: id 0 holds the collectible count and id 1 holds the golden ticket parts shown as
 * bananas. These set the collectibles, bananas and diamonds. During each spin run it plays ticket
 * messages behind the monkey, flies the dynamic icon received earlier (`_bingoIcon`) to its
 * matching ticket cell, and updates the counters. If a ticket is WON, it works out the bingo and
 * jackpot wins, shows a popup and sends a Win event. Game-state events hide or show the bingo
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.SlotCommon.Slot188;
using Monosyne.UI;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Features;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot188.Bingo
{
    internal class Slot188BingoComponent : ListenerSlotComponent, IRunnerComponent,
        IListener<Slot188Events.BingoJackpotsUpdated>,
        IListener<Slot188Events.DynamicIconReceived>,
        IListener<Slot188Events.BananaReceived>,
        IListener<SlotEvents.BonusFinished>,
        IListener<SlotEvents.BonusCanceled>,
        IListener<Start>,
        IListener<End>,
        IListener<Recovery>
    {
        private const string ActiveTicketState = "ACTIVE";
        private const string WonTicketState = "WON";
        private const int BananaMaxCount = 5;
        private readonly Slot188Config _config;

        private SlotPopupController _slotPopupController;
        private BingoController _controller;
        private MonkeyController _monkey;

        private DynamicIcon _bingoIcon;
        private BingoHelper _helper;

        private int _diamondsCount;
        private int _bonusItemsCount;

        private IList<double> _bingoJackpotValues;
        private IList<BingoTicket> _tickets;
        /// <summary>
        /// Single throws unless exactly one ticket is in the ACTIVE state, so every caller depends
        /// on the response holding one.
        /// </summary>
        private BingoTicket ActiveTicket => _tickets.Single(x => x.ticketState == ActiveTicketState);

        /// <summary>
        /// Read from progressive state id 1 of the current SpinResult. Single throws if that state
        /// is missing or repeated.
        /// </summary>
        private int GoldenTicketPartsCount => SpinResult.progressiveStates.Single(i => i.id == 1).currentProgress;

        private readonly FreeSpinsInactivityEngineDetector _detector = new();

        public Slot188BingoComponent(Slot188Config config)
        {
            _config = config;
        }

        public override void Initialize()
        {
            _tickets = GetTickets(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);

            // When the golden ticket is inactive, the banana count is shown at its maximum of 5
            // instead of the parts count.
            bool isGoldenEnded =  _tickets.Any(x => x.ticketType == "GOLDEN" && x.ticketState == "INACTIVE");
            
            _helper = new BingoHelper(MachineEnvironment.EventAggregator, _config, MachineEnvironment.CancellationTokenSource.Token);
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            
            _monkey = new MonkeyController(MachineEnvironment.SlotScene);
            _controller = new BingoController(MachineEnvironment, _config.Bingo, _helper);
            // The controller is initialized before any of the counter setters below are called on
            // it.
            _controller.Initialize();

            _bonusItemsCount = GetCollectiblesCount();
            // The collectible count comes from progressive state id 0 and is set without
            // animation.
            _controller.SetCollectiblesValue(_bonusItemsCount, true);
            _controller.BonusProgressIncreased += OnBonusProgressIncreased;
            
            _controller.SetBananaCount(isGoldenEnded ? BananaMaxCount : GoldenTicketPartsCount);

            // The diamond count is worked out by the controller from the active ticket. It later
            // chooses the jackpot through `_helper`.
            _diamondsCount = _controller.GetDiamondCount(ActiveTicket);
            _controller.SetDiamondsValue(_diamondsCount, true);
        }

        public override void Deinitialize()
        {
            // The null check lets Deinitialize run even when Initialize never created the
            // controller.
            if (_controller != null)
            {
                _controller.BonusProgressIncreased -= OnBonusProgressIncreased;
            }
            
            base.Deinitialize();
        }

        private IList<BingoTicket> GetTickets(SpinResponse response) => response.GetBingoTickets();

        private int GetCollectiblesCount() => SpinResult.progressiveStates.Single(i => i.id == 0).currentProgress;

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnInitGameParamEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;
            }

            base.Unsubscribe();
        }

        private void OnInitGameParamEntered(SpinResponse current, SpinResponse previous)
        {
            // On entering InitGame, the jackpot highlight is synced to the diamond count and the
            // active ticket is redrawn. The bingo view is then hidden when the free-spins detector
            // reports the engine as not active for this response pair.
            _helper.SetActiveJackpot(_diamondsCount);
            _controller.UpdateTicket(ActiveTicket);
            
            if (!_detector.IsActive(current.ViewReels, current, previous))
            {
                _controller.HideBingo();
            }
        }

        public void Handle(Slot188Events.DynamicIconReceived message)
        {
            // This value is kept until Run clears it, so Run only animates an icon received for
            // the current spin.
            _bingoIcon = message.Icon;
        }
        
        /// <summary>
        /// AddRef holds the runner until Release, which comes after all animations and the popup.
        /// The updates run in order: ticket messages first, then the icon flight to its cell, then
        /// the counters. The WON check comes after them so the popup follows the ticket animations.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            long bingoWinAmount = 0;
            long jackpotWinAmount = 0;

            _tickets = GetTickets(CurrentResponse);
            awaiter.AddRef();
            
            await UpdateMonkeyAsync();
            await UpdateTicketAsync();
            await UpdateCollectiblesAsync();

            BingoTicket ticket = _tickets.FirstOrDefault(x => x.ticketState == WonTicketState);
            if (ticket is not null)
            {
                bingoWinAmount = GetBingoWinAmount(ticket);

                // The jackpot is chosen from the diamond count. A missing or non-positive amount
                // turns it into -1, meaning no jackpot, and the reset and wait below are skipped.
                var jackpotId = _helper.GetJackpotId(_diamondsCount);
                jackpotWinAmount = GetJackpotWinAmount(jackpotId);
                if (jackpotWinAmount <= 0)
                {
                    jackpotId = -1;
                }

                if (jackpotId >= 0)
                {
                    // Diamonds are reset before the popup because a won jackpot uses them up.
                    _diamondsCount = 0;
                    _helper.SetWonJackpot(jackpotId);
                    await _helper.Wait(_config.JackpotAdditionalWaitTime);
                }
                
                await ShowBingoWinAsync(bingoWinAmount, ticket, jackpotWinAmount, jackpotId);

                _helper.ClearJackpotStates();
                _controller.SetDiamondsValue(0, true);
            }

            awaiter.Release();
            // Clearing the icon makes the next spin skip the fly and counter updates unless a new
            // icon arrives.
            _bingoIcon = null;
            
            if (bingoWinAmount > 0)
            {
                // The Win total adds the spin win, the bingo win and the jackpot win, and it is
                // sent only when the bingo win is positive. Example: 200 + 1000 + 5000 = 6200.
                MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.Win(SpinResult.winAmount + bingoWinAmount + jackpotWinAmount));
            }
        }

        private long GetJackpotWinAmount(int jackpotId)
        {
            // Returns 0 when no jackpot values have been received yet or no jackpot was chosen.
            if (_bingoJackpotValues.IsNullOrEmpty() || jackpotId < 0)
            {
                return 0;
            }
            
            return (long)_bingoJackpotValues[jackpotId];
        }

        private async Task UpdateMonkeyAsync()
        {   
            var ticket = GetWinOrActiveTicket();
            // The monkey appears only when the ticket has event messages, and it stays visible
            // until they finish plus SurpriseMonkeyWaitDuration.
            if (!ticket.bingoEventMessages.IsNullOrEmpty())
            {
                await _monkey.ShowMonkeyAsync();
                await _controller.ExecuteTicketMessagesAsync(ticket);
                await _helper.Wait(_config.Bingo.SurpriseMonkeyWaitDuration);
                await _monkey.HideMonkeyAsync();
            }
        }

        private async Task UpdateTicketAsync()
        {
            if (_bingoIcon is not null)
            {
                BingoCell cell = GetWinCell(_bingoIcon);
                    
                // An icon whose value matches no cell on the ticket is not animated.
                if (cell is not null)
                {
                    await _controller.ShowBingoSymbolAnimationAsync(_bingoIcon.position, cell.position);
                }
            }
        }

        private async Task UpdateCollectiblesAsync()
        {
            if (_bingoIcon is not null)
            {
                BingoCell cell = GetWinCell(_bingoIcon);
                // Without a matching cell, neither the collectibles nor the diamonds are updated
                // this spin.
                if (cell is null) return;

                var collectiblesCountNew = GetCollectiblesCount();
                if (_bonusItemsCount != collectiblesCountNew)
                {
                    // The value animates from the matched cell's position, and the stored count is
                    // updated after the animation ends.
                    await _controller.SetCollectiblesValueAsync(cell.position, collectiblesCountNew);
                    _bonusItemsCount = collectiblesCountNew;
                }

                // The won ticket takes priority, so diamonds gained on the winning spin are
                // counted before the jackpot is chosen.
                var diamondsCountNew = _controller.GetDiamondCount(GetWinOrActiveTicket());
                if (_diamondsCount != diamondsCountNew)
                {
                    await _controller.SetDiamondsValueAsync(cell.position, diamondsCountNew);
                    _diamondsCount = diamondsCountNew;
                    _helper.SetActiveJackpot(diamondsCountNew);    
                }
            }
        }

        private BingoTicket GetWinOrActiveTicket()
            => _tickets.FirstOrDefault(x => x.ticketState == WonTicketState) ?? ActiveTicket;

        private BingoCell GetWinCell(DynamicIcon icon) => 
            GetWinOrActiveTicket().cells.FirstOrDefault(x => x.value == icon.value);

        private async Task ShowBingoWinAsync(long amount, BingoTicket ticket, long jackpotWin = 0, int jackpotId = -1)
        {
            var crossedCells = ticket.cells.Where(p => p.crossed).ToList();
            var ticketTypeLower = ticket.ticketType.ToLower();
            
            await _controller.ShowBingoWinAsync(ticketTypeLower, crossedCells);
            await ShowPopupAsync(amount, jackpotWin, jackpotId);
            // After the popup, the banana count is reread from progressive state id 1 and the new
            // active ticket is shown.
            _controller.SetBananaCount(GoldenTicketPartsCount);
            
            _controller.UpdateTicket(ActiveTicket);
            _controller.ShowBingo();
        }
        
        private async Task ShowPopupAsync(long bingoWin, long jackpotWin, int jackpotId)
        {
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<BingoPopup>();
            popup.Init(bingoWin, jackpotWin, jackpotId);
            await _slotPopupController.ShowAsyncV3(popup);
        }

        /// <summary>
        /// The result is truncated to whole units. Example: average bet 2, 50 lines and multiplier
        /// 10 give 1000.
        /// </summary>
        private long GetBingoWinAmount(BingoTicket ticket) => (long)(ticket.averageBet * SpinResult.linesCount * ticket.multiplier);

        /// <summary>
        /// Finishing or canceling a bonus resets the collectibles to 0 without animation.
        /// </summary>
        public void Handle(SlotEvents.BonusFinished message) => DropCollectibles();

        public void Handle(SlotEvents.BonusCanceled message) => DropCollectibles();

        public void Handle(Start message)
        {
            _controller.HideBingo();
        }

        public void Handle(Recovery message)
        {
            _controller.HideBingo();
        }

        public void Handle(End message)
        {
            _controller.UpdateTicket(ActiveTicket);
            _controller.ShowBingo();
        }

        private void DropCollectibles()
        {
            _bonusItemsCount = 0;
            _controller.SetCollectiblesValue(0, true);
        }

        public void Handle(Slot188Events.BananaReceived message)
        {
            _controller.SetBananaCount(message.BananaCount);
        }

        public void Handle(Slot188Events.BingoJackpotsUpdated message)
        {
            _bingoJackpotValues = message.JackpotValues;
        }

        private void OnBonusProgressIncreased(int value)
        {
            // This only stores the controller's reported value, without animating it.
            _bonusItemsCount = value;
        }
    }
}
