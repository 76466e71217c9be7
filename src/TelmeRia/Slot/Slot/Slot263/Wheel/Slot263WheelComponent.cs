/*
 * Drives the Slot263 wheel feature from the game state machine and from the free-spin Start and
 * End messages. Subscribe hooks four state events. OnInit fills the data provider from the start
 * response and may replay a pending MINI_GAME scatter. The request hooks refresh the provider from
 * each new response, and OnStop locks the footer when a feature is active. GetAction then gives
 * the stage a RotateAsync action, which animates lines, spins the wheels, shows prize popups and
 * adjusts the local balance before resuming the state machine. Start and End bracket free spins
 * with popups and switch the wheel between idle, free-spin and base rotation.
 */
using System.Threading;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.Actions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Slot.Slot214.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot263.Footer;
using TelmeRia.Slot.Slot.Slot263.Jackpot;
using TelmeRia.Slot.Slot.Slot263.Scatter;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using Monosyne.Actions.Interval;
using Monosyne.Fsm;
using Slots.Common;
using Slots.Common.StagesBase;
using System.Threading.Tasks;
using SlotEvents = TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelComponent :
        ListenerSlotComponent,
        ISlotActionProvider,
        IListener<Start>,
        IListener<End>
    {        
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IStageHolder _stage;

        private readonly IResponseProvider<SpinResponse> _response;
        private readonly FooterLockerBridge _locker;
        private readonly ILineAnimator _lineAnimator;
        private readonly ITotalWinController _totalWin;        
        private readonly IEventPublisher _publisher;

        private readonly ISlot263WheelsManager _manager;
        private readonly ISlot263SpheresController _spheres;
        private readonly ISlot263WheelDataProvider _provider;
        private readonly Slot263WheelTextController _textController;
        private readonly SlotStagePopupController _popupController;
        private readonly IScatterGameController _scatterGame;
        private readonly ISlot263JackpotController _jackpotController;
        private readonly IManualExtraWinController _extraWin;
        /// <summary>
        /// Cancellation token of the stage that is current when OnInit runs. GetAction and every
        /// popup use it, so it is the default, never-cancelled token until OnInit has run.
        /// </summary>
        private CancellationToken _token;

        public Slot263WheelComponent(
            IGameStateMachine<SpinResponse> stm,
            IResponseProvider<SpinResponse> response,
            Slot263WheelTextController textController,
            ITotalWinController totalWin,
            SlotStagePopupController popupController,
            FooterLockerBridge locker,
            IStageHolder stage,
            ISlot263SpheresController spheres,
            ISlot263JackpotController jackpotController,
            IScatterGameController scatterGame,
            IManualExtraWinController extraWin,
            ISlot263WheelDataProvider provider,
            ISlot263WheelsManager manager,
            IEventPublisher publisher,
            ILineAnimator lineAnimator)
        {
            _stm = stm;
            _stage = stage;
            _locker = locker;
            _manager = manager;
            _spheres = spheres;
            _totalWin = totalWin;
            _provider = provider;
            _response = response;
            _extraWin = extraWin;
            _publisher = publisher;
            _scatterGame = scatterGame;
            _lineAnimator = lineAnimator;
            _textController = textController;
            _popupController = popupController;
            _jackpotController = jackpotController;
        }

        /// <summary>
        /// Counts any positive TotalFreeSpins, unlike the data provider's own check, which also
        /// leaves out the IsBegin spin.
        /// </summary>
        private bool IsOnFreeSpins => _response.Current.TotalFreeSpins > 0;

        public override void Subscribe()
        {
            base.Subscribe();            

            _stm.GetInitGame().Entered += OnInit;
            _stm.GetStop().Entering += OnStop;            
                        
            _stm.GetMakeRequest().Entering += BeforeMakeRequest;
            _stm.GetMakeRequest().ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            // Detaches the same four handlers in reverse order before the base class unsubscribes.
            _stm.GetMakeRequest().ParamedEntered -= OnMakeRequest;
            _stm.GetMakeRequest().Entering -= BeforeMakeRequest;

            _stm.GetStop().Entering -= OnStop;
            _stm.GetInitGame().Entered -= OnInit;
            base.Unsubscribe();
        }

        private async void OnInit()
        {
            // Fills the provider from the start-game response rather than from the current spin
            // response.
            _provider.Restore();
            _manager.Initialize();

            _token = _stage.CurrentStage.StageCancellationToken;
            // A restored MINI_GAME scatter replays the jackpot wheel with the footer locked, and
            // OnInit calls _stm.Resume only on this path.
            if (_response.Current.IsScatter && _response.Current.ScatterType == "MINI_GAME" && !_token.IsCancellationRequested)
            {
                //lock footer, show jackpot any jackpot win and unlock footer
                _locker.SetLocked(true);
                await ShowJackpotWheelAsync();
                _locker.SetLocked(false);

                //resume main game sm
                _stm.Resume();
            }

            // With TotalFreeSpins above zero the manager restores its free-spin state; otherwise
            // the wheel starts idling.
            if (IsOnFreeSpins)
            {
                _manager.OnFreeSpinsRestore();
            }
            else
            {
                _manager.StartIdleRotating();
            }
        }

        private void BeforeMakeRequest()
        {
            // Only in free-spin mode 1, on free-spin responses other than the IsBegin one, spheres
            // are shown before the request. The argument is 2 when FreeSpins.Count is 1, otherwise
            // 1.
            if (_response.Current.freeSpinModeId == 1 && _response.Current.FreeSpins.Count > 0 && !_response.Current.FreeSpins.IsBegin)
            {
                _spheres.ShowSpheres(_response.Current.FreeSpins.Count == 1 ? 2 : 1);
            }
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {            
            // Refreshes wheel data from the new current response, so that OnStop and GetAction see
            // this spin's feature.
            _provider.Update();
        }

        private void OnStop()
        {
            if (_provider.IsFeatureActive)
            {
                // Keeps the footer locked through the rotation. RotateAsync unlocks it afterwards
                // only outside free spins, and Handle(End) unlocks it when free spins finish.
                _locker.SetLocked(true);
            }            
        }

        private async Task RotateAsync(CancellationToken token)
        {
            // With no feature or a cancelled stage, it returns without calling _stm.Resume or
            // unlocking the footer. Each later cancellation check does the same.
            if (!_provider.IsFeatureActive || token.IsCancellationRequested)
            {
                return;
            }

            // rareWin is the win before the wheel multiplier. With WinAmount 500 and a Multiplier
            // prize of 5 it is 100; for other prize types it equals WinAmount.
            var rareWin = _response.Current.WinAmount / (_provider.PrizeType == PrizeType.Multiplier ? _provider.PrizeValue : 1);
            var freeSpinWin = (long)_response.Current.FreeSpinsAmount;

            // Outside free spins, the multiplied part (500 - 100 = 400 in that example) is first
            // taken off the local balance. It is added back once the win popup has been shown.
            if (!IsOnFreeSpins && _provider.PrizeType == PrizeType.Multiplier)
            {
                var multipliedWinAmount = _response.Current.WinAmount - rareWin;
                UpdateBalance(-multipliedWinAmount);
            }

            await _lineAnimator.ExecuteLineActionAsync();

            if (token.IsCancellationRequested)
            {
                return;
            }

            // On a free spin other than the IsBegin one, the total shows the free-spin sum with
            // this spin's multiplied part replaced by rareWin, e.g. 1000 - 500 + 100 = 600.
            if (IsOnFreeSpins && !_response.Current.FreeSpins.IsBegin)
            {
                _totalWin.SetTotalWin(freeSpinWin - _response.Current.WinAmount + rareWin);
                await _manager.RotateFreeSpinsAsync();
            } 
            else
            {
                // On the base game, or on the spin that begins free spins, the unmultiplied win is
                // shown, then the text and the base rotation run one after the other.
                _totalWin.SetTotalWin(rareWin);
                await _textController.ShowAsync();
                await _manager.RotateBaseAsync();               
            }            

            if(_provider.PrizeType == PrizeType.Multiplier && !token.IsCancellationRequested)
            {
                // With no free spins, the full multiplied win is shown in a popup, set on the
                // panel and restored to the balance. During free spins the panel switches to the
                // full FreeSpinsAmount instead.
                if(_response.Current.TotalFreeSpins == 0)
                {
                    //окно с выигрышем при подкрутке (обычная игра(бг/фриспины))
                    await ShowWheelWinPopupAsync(_response.Current.WinAmount);
                    //выигрыш отображается на панели
                    _totalWin.SetTotalWin(_response.Current.WinAmount);
                    //увеличиваем локальный баланс
                    UpdateBalance(_response.Current.WinAmount - rareWin);
                }
                else
                {
                    _totalWin.SetTotalWin(freeSpinWin);
                }
            }

            // Jackpot prizes go on into the jackpot wheel, which adds its own win to the panel and
            // the balance.
            if (_provider.PrizeType == PrizeType.Jackpot && !token.IsCancellationRequested)
            {
                await ShowJackpotWheelAsync();
            }

            if (token.IsCancellationRequested)
            {
                return;
            }

            // Rotation restarts as idle outside free spins, or as free-spin rotation in multiplier
            // mode after the IsBegin spin; otherwise the wheel is left as it stopped.
            if (!IsOnFreeSpins)
            {
                _manager.StartIdleRotating();
            }
            else if (!_response.Current.FreeSpins.IsBegin && _provider.IsOnMultiplierMode)
            {
                _manager.StartFreeSpinsRotating();
            }

            // Reached only when nothing was cancelled. During free spins the footer stays locked
            // until Handle(End).
            _stm.Resume();

            if (!IsOnFreeSpins)
            {
                _locker.SetLocked(false);
            }
        }

        private Task ShowWheelWinPopupAsync(long amount)
        {
            // Each popup helper passes a setup callback and the stored stage token to the popup
            // controller.
            void Setup(Slot263WheelFinalPopup p) => p.SetWinAmount(amount);
            return _popupController.ShowNewPopupV3Async<Slot263WheelFinalPopup>(Setup, _token);
        }
        private Task ShowStartFeaturePopupAsync(int count, int mode)
        {
            void Setup(Slot263WheelStartPopup p) => p.Init(count, mode);
            return _popupController.ShowNewPopupV3Async<Slot263WheelStartPopup>(Setup, _token);
        }

        private Task ShowJackpotPopupAsync(int jackpotId, double winAmount)
        {
            void Setup(Slot263JackpotPopup p) => p.SetWin(jackpotId, winAmount);
            return _popupController.ShowNewPopupV3Async<Slot263JackpotPopup>(Setup, _token);
        }

        private async Task ShowJackpotWheelAsync()
        {
            // Hides the wheel's rotation animation as soon as the scatter game returns, before the
            // cancellation check.
            var wofResult = await _scatterGame.PlayAsync();
            _manager.HideRotationAnimation();

            if (_token.IsCancellationRequested)
            {
                return;
            }

            // A jackpot win shows the jackpot popup, locks the footer again and plays the jackpot
            // controller's win. Any other result shows the ordinary wheel win popup.
            if (wofResult.IsJackpotWon)
            {
                await ShowJackpotPopupAsync(wofResult.JackpotId, wofResult.TotalWin);
                _locker.SetLocked(true);

                if (!_token.IsCancellationRequested)
                {
                    await _jackpotController.ShowWinAsync(wofResult.JackpotId);
                }
            }
            else
            {
                await ShowWheelWinPopupAsync(wofResult.TotalWin);
            }

            if (_token.IsCancellationRequested)
            {
                return;
            }

            // The panel shows the spin win plus the scatter game win, but only the game win is
            // added to the balance: with 300 and 2000, the panel shows 2300 and the balance gains
            // 2000.
            _totalWin.SetTotalWin(_response.Current.WinAmount + wofResult.TotalWin);
            UpdateBalance(wofResult.TotalWin);

            await ProcessExtraWinAsync(wofResult.WinType);
        }

        private Task ProcessExtraWinAsync(ExtraWinType winType)
        {
            // BigWin and SuperWin share the big-win sequence, MegaWin has its own, and every other
            // type completes at once.
            if (winType == ExtraWinType.BigWin || winType == ExtraWinType.SuperWin)
            {
                return _extraWin.ProcessBigWinAsync();
            }
            else if (winType == ExtraWinType.MegaWin)
            {
                return _extraWin.ProcessMegaWinAsync();
            }
            return Task.CompletedTask;
        }

        public Monosyne.Actions.Interval.AbstractIntervalAction GetAction()
        {
            // An inactive feature yields a zero-length empty action, so the stage sequence moves
            // straight on.
            if (_provider.IsFeatureActive)
            {
                return new LazyTaskAction(RotateAsync, _token);
            }
            return new Monosyne.Actions.Interval.EmptyIntervalAction(0f);
        }

        public async void Handle(Start message)
        {
            //popup с общим количеством фриспинов и выбранным режимом
            await ShowStartFeaturePopupAsync(message.TotalFreeSpins, message.FreeSpinModeId);
            // The Start awaiter is released as soon as the popup closes, before the cancellation
            // check and before the sector change and spawn steps.
            message.Awaiter.Release();
            if (_token.IsCancellationRequested)
            {
                return;
            }

            //при повышении сектора анимация смены сектора                
            if (_provider.IsOnMultiplierMode)
            {
                await _manager.ShowSectorChangeAsync();
            }
            //спавн колеса на фриспинах
            if (_response.Current.freeSpinModeId == 0)
            {
                _manager.OnFreeSpinsStart();
            }
            //спавн сфер на фриспинах
            else
            {
                //ShowSpheres(0) - just to show empty;
                _spheres.ShowSpheres(0);
            }
        }

        public async void Handle(End message)
        {
            // The whole free-spin total is shown and added to the local balance before the End
            // awaiter is released and the footer is unlocked.
            var winAmount = (long)_response.Current.FreeSpinsAmount;
            await ShowWheelWinPopupAsync(winAmount);

            //возобнавляет баланс в оффлайне
            UpdateBalance(winAmount);
            
            message.Awaiter.Release();
            _locker.SetLocked(false);

            // After free spins the wheel returns to base-game rotation in multiplier mode, or to
            // idle rotation otherwise.
            if (_provider.IsOnMultiplierMode)
            {
                _manager.StartBaseGameRotating();
            }
            else
            {
                _manager.StartIdleRotating();                                     
            }
        }
               
        private void UpdateBalance(long value)
        {
            // Publishes a balance delta, negative to subtract, with 0 as the second value and null
            // as the last argument.
            _publisher.SendMessage(new SlotEvents.UpdateUserBalance(value, 0d), null);
        }
    }
}
