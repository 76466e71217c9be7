/*
 * Keeps one progressive jackpot figure on screen and pays it out. The shown value is total bet
 * times a multiplier plus a server prize pool. It is recomputed after regular spins, on a
 * denomination change and on restore, then counted from PrevValue to CurValue by one shared action
 * activator. Multipliers are loaded in Initialize, which must run before spins or events. After a
 * spin whose progressive states carry checkpoints, a popup shows the win, the coins are credited
 * and the model is reset to an empty pool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.Jackpot;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Common.Infra;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Slot.Slot213.Events;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.BlockingAction;
using Unit = Monosyne.Unit;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    /// <summary>
    /// Обработка логики сумматоров для Slot213.
    /// </summary>
    internal class Slot213JackpotComponent : ListenerSlotComponent,IRunnerComponent, 
        IListener<ChangeDenominationEvent>
    {
        /// <summary>
        /// Mutable state of the displayed jackpot. PrevValue is where the counter starts or
        /// currently stands, CurValue is the target it counts to, and WinAmount is the rounded
        /// payout from the latest prize pool.
        /// </summary>
        internal class JackpotModel
        {
            public int Id;
            public double PrizePool; // Сумма призового фонда
            public double Multiplier; // Значение множителя
            public double PrevValue;
            public double CurValue;
            public long WinAmount; // Сумма выигрыша
        }

        private const int CountingTime = 2000; // Время счетчика джекпотов

        // Конфиги
        private readonly IJackpotConfig _jackpotConfig;

        // Аксессоры к объектам со сцены
        private ActionActivator _actionActivator;
        private AbstractTextRendererNode _jackpotText;

        // Модели джекпотов
        private JackpotModel _jackpotModel;
        private readonly Dictionary<int, double> _multipliers = new();

        private IEventAggregator _eventAggregator;
        private IGameSession _gameSession;
        private IMachineOpenPopupManager _machineOpenPopupManager;
        /// <summary>
        /// Number of progressive states read from the start response. The list must hold at least
        /// this many entries with distinct ids, because Dictionary.Add throws on a repeated key.
        /// </summary>
        private int _jackpotsCount = 3;
        private IStageHolder _stageHolder;

        private int CurrentDenomination { get; set; }

        /// <summary>
        /// True only for a spin with no respins left outside bonus mode; otherwise Run returns at
        /// once and the jackpot stays frozen.
        /// </summary>
        private bool IsJackpotNeedToUpdate => CurrentResponse.ReSpinCount == 0 && !CurrentResponse.IsBonus;

        public Slot213JackpotComponent(IJackpotConfig jackpotConfig, IEventAggregator eventAggregator, IGameSession gameSession, IMachineOpenPopupManager machineOpenPopupManager, IStageHolder stageHolder)
        {
            _jackpotConfig = jackpotConfig;
            _eventAggregator = eventAggregator;
            _gameSession = gameSession;
            _machineOpenPopupManager = machineOpenPopupManager;
            _stageHolder = stageHolder;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Restore handling is hooked to the init state, and OnRestoreGame unhooks itself on
            // its first entry, so it runs once.
            GameStateMachine.InitGame.ParamedEntered += OnRestoreGame;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnRestoreGame;
            }
            
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();

            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);

            _jackpotText = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("jackpot_0");

            // The start-game response supplies the multipliers. The model starts on id 1, so that
            // id must be among them or the lookup below throws.
            IList<ProgressiveState> prgstates = StartGameResponse.GetProgressiveStates();
            AddMultipliers(prgstates);
            int defaultId = 1;
            double mplNotSelected = _multipliers[defaultId];

            _jackpotModel = new JackpotModel
            {
                Multiplier = mplNotSelected,
                Id = defaultId
            };
        }

        private void AddMultipliers(IList<ProgressiveState> states)
        {
            if (states.IsNullOrEmpty())
            {
                return;
            }

            for (int i = 0; i < _jackpotsCount; i++)
            {
                int id = states[i].id;
                double mpl = states[i].GetTotalBetMultiplier();
                _multipliers.Add(id, mpl);
            }
        }

        public override void Deinitialize()
        {
            _actionActivator?.Stop();
            base.Deinitialize();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            if (!IsJackpotNeedToUpdate)
            {
                return;
            }

            // Order matters here. The prize pool and win amount are parsed first, then CurValue is
            // recomputed and the counter animated. A payout follows only when a progressive state
            // carries checkpoints.
            ParseProgressiveStates(CurrentResponse);

            UpdateJackpotText(isCountAllowed: true);
            StartJackpotsAnimations(_jackpotModel);

            if (!CheckJackpotCondition(CurrentResponse))
            {
                return;
            }

            // The reset waits until the popup closes and the coins are credited, so the display
            // keeps the won amount until then.
            await ShowJackpotPopup(_jackpotModel.WinAmount);

            ResetJackpots();
        }

        private bool CheckJackpotCondition(SpinResponse spinResponse)
        {
            if (spinResponse == null)
            {
                return false;
            }

            // Only a List<ProgressiveState> is inspected; null or any other collection type means
            // no jackpot.
            if (spinResponse.ProgressiveStates is not List<ProgressiveState> states)
            {
                return false;
            }

            foreach (var state in states)
            {
                if (state.checkpoints != null)
                {
                    return true;
                }
            }

            return false;
        }

        private double GetTotalBet()
        {
            return MachineEnvironment.BetManager.TotalFeatureValue;
        }

        /// <summary>
        /// The key is the denomination value itself, so a denomination must equal one of the
        /// progressive state ids loaded in Initialize.
        /// </summary>
        private double GetMultiplier(int denomination)
        {
            return _multipliers[denomination];
        }

        private void OnRestoreGame(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnRestoreGame;

            // Restore reads the saved spin from the restart response. InitializeJackpots shows the
            // old CurValue, and then UpdateJackpotText sets up a short count to the new value.
            ParseProgressiveStates(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);

            InitializeJackpots();

            UpdateJackpotText(isCountAllowed: false);
            StartJackpotsAnimations(_jackpotModel);
        }

        private void StartJackpotsAnimations(JackpotModel jackpotModel, bool doNotCount = false)
        {
            // With doNotCount the text is set to 0 and PrevValue jumps to CurValue, so the next
            // count starts from the target.
            if (doNotCount)
            {
                UpdateJackpotItemValue(jackpotModel, 0d);

                return;
            }

            AbstractIntervalAction jackpotCountAction = 
                new InterpolateIntervalAction<double>()
                    .WithParameters(CountingTime, jackpotModel.PrevValue, jackpotModel.CurValue,
                        MathHelper.LinearInterpolation,
                        changedValue => { UpdateJackpotItemValue(jackpotModel, changedValue); });

            // Stopping first drops any count still running before its action is replaced.
            _actionActivator.Stop();
            _actionActivator.Action = new SequenceInterval(jackpotCountAction);

            if (!MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                _actionActivator.Start();
            }
        }

        private void UpdateJackpotItemValue(JackpotModel jackpotModel, double changedValue = 0f)
        {
            if (jackpotModel == null)
            {
                return;
            }

            // PrevValue follows every non-zero step of the count, so a count that is stopped and
            // replaced resumes from the number on screen. A zero step sets it to CurValue instead.
            jackpotModel.PrevValue = changedValue > 0 ? changedValue : jackpotModel.CurValue;

            SetTextFieldValue(_jackpotText, changedValue);
        }

        #region Set Jackpot Value

        // Инициализация джекпотов
        private void InitializeJackpots()
        {
            _jackpotModel.PrevValue = _jackpotModel.CurValue;
            SetTextFieldValue(_jackpotText, _jackpotModel.CurValue);
        }


        #endregion

        private void SetTextFieldValue(AbstractTextRendererNode sceneObject, double value)
        {
            sceneObject.ChangeText(Math.Round(value).ToCommaSeparatedString());
        }


        #region  Set Jackpot data

        /// <summary>
        /// Данные джекпотов приходят через спиновый ответ
        /// </summary>
        private void ParseProgressiveStates(SpinResponse spinResponse)
        {
            if (spinResponse == null)
            {
                return;
            }
            // A response without a state for the model's id leaves the pool and the win amount
            // unchanged.
            if (!spinResponse.TryGetProgressiveState(_jackpotModel.Id, out ProgressiveState jckSlotState))
            {
                return;
            }
            double totalBet = GetTotalBet();

            // Обновление призового фонда джекпотов
            // В модель jackpotModel для GrandJackpot запису сумму в призовой фонд
            double prizePool = jckSlotState.coinsPrizePool;
            _jackpotModel.PrizePool = prizePool;
            // Uses the multiplier set by the previous update, because Run parses before
            // UpdateJackpotText. For example, bet 100, multiplier 50 and pool 2500.4 give
            // round(7500.4) = 7500.
            _jackpotModel.WinAmount = (long)Math.Round(totalBet * _jackpotModel.Multiplier + prizePool); // Сумма для возможного выигрыша
        }

        private void UpdateJackpotText(bool isCountAllowed)
        {
            int jackpotCountingDelta = _jackpotConfig.JackpotCountingDelta;

            double currentBet = GetTotalBet();
            double multiplier = GetMultiplier(CurrentDenomination);
            _jackpotModel.Multiplier = multiplier;
            double prizePool = _jackpotModel.PrizePool;

            double curValue = currentBet * multiplier + prizePool;
            _jackpotModel.CurValue = curValue;

            // В зависимости от флага isCountAllowed делаем присваивания значений отображений джекпотов,
            // чтобы добиться анимации счета или анимации обновлении текста
            if (isCountAllowed)
            {
                // The count covers at most the configured delta. With delta 500, PrevValue 1000
                // and CurValue 7500, PrevValue becomes 7000 and the display counts from 7000 to
                // 7500.
                if (_jackpotModel.CurValue - _jackpotModel.PrevValue > jackpotCountingDelta)
                {
                    _jackpotModel.PrevValue = _jackpotModel.CurValue - jackpotCountingDelta;
                }
            }
            else
            {
                // The display still counts a short span here: the full delta, or half the value
                // when the value is no larger than the delta. For example, CurValue 300 with delta
                // 500 starts the count at 150.
                double valueDelta = _jackpotModel.CurValue > jackpotCountingDelta ? jackpotCountingDelta : _jackpotModel.CurValue / 2;

                _jackpotModel.PrevValue = _jackpotModel.CurValue - valueDelta;
            }
        }

        private void ResetJackpots()
        {
            double currentBet = GetTotalBet();
            // After a payout the pool is emptied, so the amount falls to bet times multiplier. It
            // is shown at once with no count, because PrevValue equals CurValue.
            _jackpotModel.PrizePool = 0;
            _jackpotModel.WinAmount = (long)Math.Round(currentBet * _jackpotModel.Multiplier + _jackpotModel.PrizePool);
            _jackpotModel.CurValue = _jackpotModel.WinAmount;
            _jackpotModel.PrevValue = _jackpotModel.CurValue;

            SetTextFieldValue(_jackpotText, _jackpotModel.WinAmount);
        }

        #endregion
      
        public void Handle(ChangeDenominationEvent message)
        {
            CurrentDenomination = message.Denomination;
            // A zero denomination is stored but triggers no recalculation.
            if (CurrentDenomination == 0)
            {
                return;
            }
            UpdateJackpotText(isCountAllowed: true);
            StartJackpotsAnimations(_jackpotModel);
        }

        private async Task ShowJackpotPopup(long winAmount)
        {
            // Awaits the popup under the current stage's cancellation token. The win event and the
            // coin credit follow only after the popup completes.
            await _machineOpenPopupManager.OpenPopupAsync<InnerJackpotPopupController<InnerJackpotPopupWithSkipV3>, long, Unit>(winAmount, _stageHolder.CurrentStage.StageCancellationToken, BlockingActionCommandType.JackpotPopup);
            _eventAggregator.SendMessage(new Slot213WinEvent(winAmount, 0));
            _gameSession.AddToCoinsFromSlot(winAmount);
        }
    }
}
