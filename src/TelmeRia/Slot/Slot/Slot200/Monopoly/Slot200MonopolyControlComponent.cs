/*
 * Runs the board game popup from the slot: the board button, the start message or an available
 * step at game init opens it, and a global overlay covers the start game request. DropDice
 * collects from the server, turns the result into a dice value and tells the view to move.
 * WinMonopoly commits the position, closes the view and, by the won field's prize type, shows a
 * coins or quest popup and pays out, or starts free spins or a bonus game. The button's
 * touchability is toggled around spins and while the board is open.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Core.Utils;
using ZALVETIA.Common.UserInterface.Overlay;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.BoardGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.SlotMarket;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Controllers;
using Slots.Common.Helpers;
using Slots.Common.Machines;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    internal class Slot200MonopolyControlComponent : ListenerSlotComponent,
        IListener<MonopolyStartEvent>,
        IRunnerComponent
    {
        private readonly Slot200ModelRequestHelperComponent _requestHelper;
        private readonly ILoadingOverlayController _overlayController;
        private readonly SlotPopupController _popupController;
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IStageHolder _stageHolder;
        /// <summary>
        /// Found by id in Initialize; Run, OnReelAccelerated and PrepareMonopoly all use it, so
        /// Initialize must run first.
        /// </summary>
        private GameComponent _monopolyButton;

        /// <summary>
        /// Latest popup from ShowMonopolyAsync; DropDice and WinMonopoly act on this field, not on
        /// the sender of the event.
        /// </summary>
        private Slot200MonopolyPopup _view;

        /// <summary>
        /// Read each time it is used, so it gives the token of the stage that is current at that
        /// moment.
        /// </summary>
        private CancellationToken StageToken => _stageHolder.CurrentStage.StageCancellationToken;

        public Slot200MonopolyControlComponent(
            Slot200ModelRequestHelperComponent requestHelper,
            ILoadingOverlayController overlayController,
            SlotPopupController popupController,
            SlotUiControlFactory controlFactory,
            IStageHolder stageHolder)
        {
            _requestHelper = requestHelper;
            _overlayController = overlayController;
            _popupController = popupController;
            _controlFactory = controlFactory;
            _stageHolder = stageHolder;
        }

        public override void Initialize()
        {
            base.Initialize();
            _monopolyButton = MachineEnvironment.SlotScene.FindById<GameComponent>("board_btn");
            _monopolyButton.SubscribeOnClicked(OpenMonopoly);
        }

        public override void Subscribe()
        {
            base.Subscribe();

            // At game init the board opens straight away when the helper reports a step available.
            GameStateMachine.InitGame.Entered += OnInitGame;
            MachineEnvironment.ReelEngine.ReelAccelerated += OnReelAccelerated;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.Entered -= OnInitGame;
            }

            MachineEnvironment.ReelEngine.ReelAccelerated -= OnReelAccelerated;

            base.Unsubscribe();
        }

        /// <summary>
        /// Click handler; the button goes untouchable before the request, and PrepareMonopoly's
        /// finally block makes it touchable again.
        /// </summary>
        public async void OpenMonopoly()
        {
            _monopolyButton.SetIsTouchable(false);
            await PrepareMonopoly();
        }

        /// <summary>
        /// Reacts to the start message that MonopolyStarterComponent sends.
        /// </summary>
        public void Handle(MonopolyStartEvent message)
        {
            PrepareMonopoly();
        }

        /// <summary>
        /// After a spin, re-enables the button only when it is not in its "dis" state, the response
        /// has no free spins and icon 13 is not on both hotspot cells, which is the starter
        /// component's own condition for sending the start message.
        /// </summary>
        public void Run(Awaiter<bool> awaiter)
        {
            if (_monopolyButton.GetStateMachine().GetActiveStates().First().Id != "dis" &&
                CurrentResponse.FreeSpins.Count == 0 && !IsDiceOnField())
            {
                _monopolyButton.SetIsTouchable(true);
            }
        }

        /// <summary>
        /// The first reel accelerating marks a spin start, so the button is locked then unless it
        /// is in "dis" or free spins are running.
        /// </summary>
        private void OnReelAccelerated(int reelIndex)
        {
            if (_monopolyButton.GetStateMachine().GetActiveStates().First().Id != "dis" && reelIndex == 0 &&
                CurrentResponse.FreeSpins.Count == 0)
            {
                _monopolyButton.SetIsTouchable(false);
            }
        }

        private async void OnInitGame()
        {
            if (_requestHelper.AvaliableStep)
            {
                await ShowMonopolyAsync();
            }
        }

        /// <summary>
        /// For the whole session the game scene is inactive and the button untouchable; the finally
        /// block restores both and sends MonopolyEndEvent on every exit, including a null start
        /// game response, cancellation or another exception.
        /// </summary>
        private async Task PrepareMonopoly()
        {
            _monopolyButton.SetIsTouchable(false);
            MachineEnvironment.GameScene.Active = false;
            try
            {
                // The overlay covers only the start game request and is disposed, also on the
                // early return, before the popup is shown.
                using (_overlayController.ShowGlobalOverlay())
                {
                    var startGame = await _requestHelper.GetStartGameResponseAsync();
                    if (startGame == null)
                    {
                        return;
                    }
                }

                await ShowMonopolyAsync();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                MachineEnvironment.EventAggregator.SendMessage<MonopolyEndEvent>();
                MachineEnvironment.GameScene.Active = true;
                _monopolyButton.SetIsTouchable(true);
            }
        }

        private async Task ShowMonopolyAsync()
        {
            var view = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot200MonopolyPopup>();
            // The view starts from the helper's current position and step flag, so Init must come
            // before the popup is shown.
            view.Init(MachineEnvironment, _requestHelper.CurrentPos, _requestHelper.AvaliableStep);
            _view = view;
            var showPopupTask = _popupController.ShowAsyncV3(view);

            // Drop and Win are attached to each new view after showing has begun and before its
            // task is awaited.
            view.Drop += DropDice;
            view.Win += WinMonopoly;

            await showPopupTask;
        }

        /// <summary>
        /// Collects item 0 as a FarmCollectResponse under the machine-wide token; a null response
        /// leaves the view unchanged.
        /// </summary>
        private async void DropDice()
        {
            var collectResponse = await _requestHelper.CollectItemAsync<FarmCollectResponse>(
                0, MachineEnvironment.CancellationTokenSource.Token);
            if (collectResponse == null)
            {
                return;
            }

            int diceValue = _requestHelper.DiceWinValue(collectResponse);
            // CurrentPos is still the old index here, e.g. index 3 with card id 7 moves the view 3
            // steps from index 3 to index 6.
            _view.NextMove(diceValue, _requestHelper.CurrentPos);
        }

        private async void WinMonopoly()
        {
            // Committing first makes CurrentWin the field that was landed on.
            _requestHelper.SetCurrentPosAfterDrop();

            // Assumes the last collect was the one from DropDice.
            FarmCollectResponse collectResponse = (FarmCollectResponse) _requestHelper.LastCollectResponse;
            BoardGameMessage lastMessage = _requestHelper.CurrentWin;
            _view.Close();
            try
            {
                // The field's prize type picks the payout; any other type does nothing beyond
                // closing the view.
                switch (lastMessage.PrizeType)
                {
                    case "COINS_MULTIPLIER":
                    {
                        await ShowCoinsPopup((long) collectResponse.collectWin);
                        // The balance update is sent only after the coins popup's show task
                        // completes.
                        UpdateBalance((long) collectResponse.collectWin);
                        break;
                    }
                    case "QUEST":
                    {
                        // The card's PrizeValue is passed as the monster id for the quest popup.
                        await ShowQuestPopup(collectResponse.CardMessage.PrizeValue, (long) collectResponse.collectWin, StageToken);
                        UpdateBalance((long) collectResponse.collectWin);
                        break;
                    }
                    case "FREE_SPINS":
                    {
                        // Free spins and bonus game paths show no popup and send no balance update
                        // here.
                        TryToStartFreeSpins(_requestHelper.LastCollectResponse);
                        break;
                    }
                    case "BONUS_GAME":
                    {
                        TryToStartBonusGame(_requestHelper.LastCollectResponse);
                        break;
                    }

                    default:
                        break;
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Receives the token from the caller, while ShowCoinsPopup reads StageToken itself.
        /// </summary>
        private async Task ShowQuestPopup(int monsterId, long winAmount, CancellationToken token)
        {
            MonopolyMonsterWinPopup popup =
                await _controlFactory.CreateAndInitializeAsync<MonopolyMonsterWinPopup>(token);
            popup.SetPrize(winAmount);
            popup.SetMonster(monsterId);
            await _popupController.ShowAsyncV3(popup);
        }

        public async Task ShowCoinsPopup(long winAmount)
        {
            MonopolyCoinsWinPopup popup =
                await _controlFactory.CreateAndInitializeAsync<MonopolyCoinsWinPopup>(StageToken);
            popup.SetPrize(winAmount);
            await _popupController.ShowAsyncV3(popup);
        }

        /// <summary>
        /// Does nothing without a collect response. It writes the collected bonus game id into the
        /// spin result when there is one, else into the game response's last spin result, marks the
        /// idle state's current response as a bonus in that room, and sends OnBonus with start
        /// params for sub game 200 carrying the response's bet and line count.
        /// </summary>
        protected void TryToStartBonusGame(CollectResponse collectResponse)
        {
            if (collectResponse == null)
            {
                return;
            }

            var lastResponse = GameStateMachine.Idle.CurrentResponse;
            if (MachineEnvironment.ResponseWrapper.SpinResult != null)
            {
                MachineEnvironment.ResponseWrapper.SpinResult.bonusChoosenRoom = collectResponse.bonusGameId;
            }
            else
            {
                MachineEnvironment.ResponseWrapper.GameResponse.lastSpinResult.bonusChoosenRoom =
                    collectResponse.bonusGameId;
            }

            lastResponse.BonusRoom = collectResponse.bonusGameId;
            lastResponse.IsBonus = true;
            // The awaiter is created with true and referenced once before it goes out in OnBonus;
            // nothing here waits on it.
            Awaiter<bool> bonusReturnAwaiter = new Awaiter<bool>(true);
            bonusReturnAwaiter.AddRef();
            var minigameStartParams = new MinigameStartParams
            {
                SubGameId = 200,
                StartRound = lastResponse.BonusRoom,
                ClearScreen = true,
                SceneVersion = SceneVersion.V3
            };
            // ProgressiveBonus reads SubGameId and StartRound, so it is set after the initializer
            // has filled them.
            minigameStartParams.ProgressiveBonus =
                new ProgressiveBonus(minigameStartParams.SubGameId, minigameStartParams.StartRound);
            minigameStartParams.Bet = new GameFeatureModel
            {
                Id = lastResponse.Bet.Id,
                Value = lastResponse.Bet.Value
            };
            minigameStartParams.LinesCount = lastResponse.LinesCount;
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.OnBonus(bonusReturnAwaiter,
                minigameStartParams));
        }

        /// <summary>
        /// Sends Start with the collected free spins count in two arguments, waits for the awaiter
        /// under the stage token, then sends UpdateCount and starts a spin; a cancelled stage skips
        /// both.
        /// </summary>
        private async void TryToStartFreeSpins(CollectResponse collectResponse)
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            int freeSpinsQuantity = collectResponse.freeSpinsCount;
            MachineEnvironment.EventAggregator.SendMessage(new Start(awaiter, 0, freeSpinsQuantity, freeSpinsQuantity, -1));
            try
            {
                await awaiter.Task.WithCancellation(StageToken);

                MachineEnvironment.EventAggregator.SendMessage(new UpdateCount(freeSpinsQuantity, freeSpinsQuantity, 0));
                GameStateMachine.DoSpin();
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void UpdateBalance(long winAmount)
        {
            // Win is sent asynchronously and not awaited, then the balance update follows with the
            // same amount.
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new SlotEvents.Win(winAmount, 0));
            MachineEnvironment.EventAggregator.SendMessage(
                new SlotEvents.UpdateUserBalance(winAmount, 0));
        }

        /// <summary>
        /// True when icon id 13 sits in row 1 of reels 1 and 3, the same cells the starter
        /// component checks.
        /// </summary>
        private bool IsDiceOnField()
        {
            return CurrentResponse.ViewReels[1][1] == 13 &&
                   CurrentResponse.ViewReels[3][1] == 13;
        }
    }
}
