/*
 * Runs a two-wheel bonus game whose first wheel shows free-spins, jackpot and multiplier sectors
 * and whose second wheel shows jackpot tiers. CreateLoadingScreen queues both wheels' settings,
 * and InitializeStartMessage reads the response's icon list in that queue order to describe every
 * sector. Each ConvertResponseToMessage dequeues the next wheel and builds its start and stop
 * animations through the shared WheelHelper, which later calls OnWheelStopped. That handler either
 * clicks the stopped wheel's start button to offer the next spin or, once the bonus is won or no
 * wheel is left, sends the finish round, whose popup counts up the stored total win.
 */
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.SlotCommon.Slot106;
using TelmeRia.Slot.SlotCommon.Slot153;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Core;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using MinigameEngine.Core.Messaging;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Utils;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Infrastructure.Executor.Extensions;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System;
using System.Collections.Generic;
using System.Linq;
using static TelmeRia.BonusLevelResponseExtensions;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGame153
{
    public class MiniGame153 : MiniGamePluginV3<BonusLevelResponse, Slot153Config>
    {
        #region Fields

        /// <summary>
        /// {0} takes the index of the wheel that just stopped, e.g. 'startBtn1' after the first
        /// wheel stops.
        /// </summary>
        private const string StartButtonObjectPatternId = "startBtn{0}";
        private const string FirstWheelSpinEventId = "spin_1";
        private const string SecondWheelSpinEventId = "spin_2";

        /// <summary>
        /// {0} takes WheelInfo.Index, giving keys such as 'Wheel1SectorsIndexes' and
        /// 'Wheel2SectorsStates'.
        /// </summary>
        private const string WheelSectorIndexesPatternMsgKey = "Wheel{0}SectorsIndexes";
        private const string WheelSectorStatesPatternMsgKey = "Wheel{0}SectorsStates";
        private const string WheelOnReelsMsgKey = "WinOnReels";
        private const string StartWheelMsgKey = "StartWheel";
        private const string StopWheelMsgKey = "StopWheel";
        private const string WinItemMsgKey = "WinItem";
        private const string WinSoundStateMsgKey = "WinSoundState";
        private const string TotalWinMsgKey = "TotalWin";
        private const string NextButtonClickMsgKey = "NextButtonClick";
        private const string JackpotNameMsgKey = "JackpotName";

        private ContainerNode _firstRoundHolder;
        private ControlNode _wheelTickSound;
        /// <summary>
        /// Queue order sets both the order in which sectors take icons and the order in which
        /// wheels are played; GetNextWheel removes one per played wheel, so Count reaches 0 once
        /// the second wheel has started.
        /// </summary>
        private readonly Queue<WheelInfo> _wheels = new Queue<WheelInfo>();
        /// <summary>
        /// Subscribed in the constructor and unsubscribed in PurgeWheel when the game stops.
        /// </summary>
        private readonly WheelHelper<BonusLevelResponse> _wheelHelper = new WheelHelper<BonusLevelResponse>();

        /// <summary>
        /// Searched again from Scene on every access.
        /// </summary>
        private AbstractNode SlotScene => TelmeRia.Shared.Utils.FindSlotScreen((AbstractNode)Scene);
        private ActionActivator _actionActivator;
        private WheelInfo _currentWheel;
        /// <summary>
        /// Written in OnWheelStopped only on the finishing path and used as the end value of the
        /// popup count-up, so it stays 0 until then.
        /// </summary>
        private double _totalWin;

        /// <summary>
        /// Wheel indexes feed the message keys, the 'wheel_{0}' node id, the 'startBtn{0}' id and
        /// the win item name; SecondWheelResultIndex is also compared with response.bonusLevel to
        /// detect a jackpot outcome.
        /// </summary>
        private const int FirstWheelResultIndex = 1;
        private const int SecondWheelResultIndex = 2;

        /// <summary>
        /// Compared with response.bonusLevel (1 marks a first-wheel outcome) and returned by
        /// GetFinalRoundIndex as the round shown after the bonus ends.
        /// </summary>
        private const int MultiplierWinRoundIndex = 1;
        private const int FreeSpinsWinRoundIndex = 2;
        private const int JackpotWinRoundIndex = 3;
        #endregion

        public MiniGame153(IGameService gameService, MinigameStartParams startParams, int subGameId, SlotsGame game) : base(subGameId, gameService, startParams, game)
        {
            _wheelHelper.WheelStopped += OnWheelStopped;
        }

        public override void CreateLoadingScreen()
        {
            // Wheel 1 is enqueued first, so it is played first and its sectors take the first
            // icons of the response.
            _wheels.Enqueue(new WheelInfo
            {
                Index = FirstWheelResultIndex,
                SectorsCount = CustomConfig.Wheel1SectorsCount,
                StartDuration = CustomConfig.Wheel1StartDuration,
                StopDuration = CustomConfig.Wheel1StopDuration,
                RotationDuration = CustomConfig.Wheel1RotationDuration,
                RotationFrequency = CustomConfig.Wheel1RotationFrequency,
                StateGetter = FirstWheelStateGetter,
                SectorChanged = FirstWheelSectorChanged
            });
            _wheels.Enqueue(new WheelInfo
            {
                Index = SecondWheelResultIndex,
                SectorsCount = CustomConfig.Wheel2SectorsCount,
                StartDuration = CustomConfig.Wheel2StartDuration,
                StopDuration = CustomConfig.Wheel2StopDuration,
                RotationDuration = CustomConfig.Wheel2RotationDuration,
                RotationFrequency = CustomConfig.Wheel2RotationFrequency,
                StateGetter = SecondWheelStateGetter,
                SectorChanged = SecondWheelSectorChanged
            });
            // Runs on the slot's frame pulse and later carries the total-win count-up of the final
            // popup; Stop stops it.
            _actionActivator = new ActionActivator(SlotsGame.FramePulse, null);
        }

        public override void Initialize()
        {
            // The sound node is looked up in the round scene before that scene is moved under the
            // slot screen.
            _wheelTickSound = MiniGameEngine.CurrentRound.Scene.FindById<ControlNode>("wheel_spin_sound");
            // The move must come first so that AlignWheelAnimation measures the wheel's world
            // position under its new parent.
            ReplaceSceneToSlotHolder();
            AlignWheelAnimation();
        }

        private void ReplaceSceneToSlotHolder()
        {
            _firstRoundHolder = SlotScene.FindById<ContainerNode>("SlotRootObject").FindById<ContainerNode>("bonus_holder");
            Scene.RemoveSceneInUiThread(MiniGameEngine.CurrentRound.Scene);
            _firstRoundHolder.AddSceneAsChild(MiniGameEngine.CurrentRound.Scene);
        }

        private void AlignWheelAnimation()
        {
            var backgroundPosition = SlotScene.FindById<AbstractNode>("footer_bounds").CalculateTransformModel().WorldTransform.Position;
            var wheelPositionOrigin = MiniGameEngine.CurrentRound.Scene.FindById<AbstractNode>("bonus_wheel_anim");
            var wheelPosition = wheelPositionOrigin.CalculateTransformModel().WorldTransform.Position;
            // Only Y is applied: if the footer sits at world Y 900 and the wheel at 600, the
            // wheel's local Y grows by 300 and X is left alone.
            var path = backgroundPosition - wheelPosition;
            var currentPosition = wheelPositionOrigin.TransformModel.Position;
            currentPosition.Y += path.Y;
            wheelPositionOrigin.TransformModel.Position = currentPosition;

        }

        public override void Start()
        {
            base.Start();

            EventAggregator.SendMessage<Slot153Events.BonusStart>();
        }

        public override void Stop()
        {
            base.Stop();
            // The wheel stop handler is detached and the live controller disposed before BonusEnd
            // is sent and the holder is emptied.
            PurgeWheel();
            EventAggregator.SendMessage<Slot153Events.BonusEnd>();
            _firstRoundHolder?.RemoveAllChildren();
            _actionActivator.Stop();
        }

        private void PurgeWheel()
        {
            _wheelHelper.WheelStopped -= OnWheelStopped;
            DisposeCurrentWheel();
        }

        private void DisposeCurrentWheel()
        {
            _currentWheel?.Controller.Dispose();
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse response)
        {
            base.InitializeStartMessage(initMessage, response);

            // Icons are taken in wheel queue order: with 8 and 6 sectors, icons 0–7 describe wheel
            // 1 and 8–13 wheel 2; Dequeue throws InvalidOperationException if the response holds
            // fewer icons than the sectors need.
            var icons = new Queue<long>(response.icons);
            foreach (var wheel in _wheels)
            {
                var stateList = new List<string>();
                for (var i = 0; i < wheel.SectorsCount; i++)
                {
                    var icon = icons.Dequeue();
                    var state = wheel.StateGetter(icon);
                    stateList.Add(state);
                }
                // Sector indexes are simply 0 to SectorsCount-1, e.g. [0, 1, 2, 3] for four
                // sectors, paired by position with the state list.
                initMessage.SetValue(string.Format(WheelSectorIndexesPatternMsgKey, wheel.Index), Enumerable.Range(0, wheel.SectorsCount).ToList());
                initMessage.SetValue(string.Format(WheelSectorStatesPatternMsgKey, wheel.Index), stateList);
            }
            // The first prize in bonusGamePrizes is shown; an empty list gives the element type's
            // default value.
            initMessage.SetValue(WheelOnReelsMsgKey, response.bonusGamePrizes.FirstOrDefault().ToShortenedString(4, 3, "#.###", default(Slots.Common.Utils.TypeExtensions.RoundingMode)));
            initMessage.Picks = 1;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse restore)
        {
            // InitializeStartMessage fills sector data but dequeues no wheel, so the
            // ConvertResponseToMessage call below still takes the first wheel.
            var secondRoundMessage = new RoundMessage(MessageResult.Result);
            InitializeStartMessage(secondRoundMessage, restore);
            var additionalValuesList = restore.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            // The stored choice becomes the stop sector; with no stored value FirstOrDefault gives
            // 0.
            restore.userSelection = additionalValuesList.FirstOrDefault();
            RestoreMessages.Add(new RoundMessage(MessageResult.BonusSecondRoundStart));
            RestoreMessages.AddRange(ConvertResponseToMessage(restore, restore.userSelection));
            // No pick is offered on restore; round 0 is resumed and the restored spin plays from
            // the queued messages.
            secondRoundMessage.Picks = 0;
            secondRoundMessage.SelectionArgs = GetSelectionArgs(0);
            return new NextRoundMessage(0, secondRoundMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // ConvertResponseToMessage is an iterator, so none of this body runs until the caller
            // enumerates the result; each run disposes the previous controller and consumes one
            // queued wheel.
            DisposeCurrentWheel();
            _currentWheel = GetNextWheel();

            var msg = new RoundMessage(MessageResult.Result);
            msg.DynamicActions.Add(StartWheelMsgKey, _wheelHelper.GetStartWheelAnimation(_currentWheel, response, MiniGameEngine));
            // userSelection is the sector index the wheel stops on.
            msg.DynamicActions.Add(StopWheelMsgKey, _wheelHelper.GetStopWheelAnimation(_currentWheel,Convert.ToInt32(response.userSelection)));
            // BonusFinish is sent while the message is built, before the wheel animations run.
            if (BonusGameState == BonusState.BonusWin)
            {
                EventAggregator.SendMessage<Slot153Events.BonusFinish>();
            }
            yield return msg;
        }
        #region Wheel

        /// <summary>
        /// Examples: -2 gives 'fs', 0 gives 'jackpot', 5 gives 'x5'.
        /// </summary>
        protected virtual string FirstWheelStateGetter(long icon)
        {
            //fs, multi, jackpot
            if (icon < 0)
                return "fs";
            if (icon == 0)
                return "jackpot";
            return "x" + icon;
        }

        private string SecondWheelStateGetter(long icon)
        {
            return GetJackpotState(icon);
        }

        private void FirstWheelSectorChanged(int sector)
        {
            // 'default' is posted before the spin event, so each sector change posts the spin
            // event from the default state.
            _wheelTickSound.PostStateMachineEvent("default");
            _wheelTickSound.PostStateMachineEvent(FirstWheelSpinEventId);
        }

        private void SecondWheelSectorChanged(int sector)
        {
            _wheelTickSound.PostStateMachineEvent("default");
            _wheelTickSound.PostStateMachineEvent(SecondWheelSpinEventId);
        }

        /// <summary>
        /// 0, 1 and 2 map to 'minor', 'major' and 'grand'; any other id also returns 'minor'.
        /// </summary>
        private string GetJackpotState(long jackpotId)
        {
            //minor, major, grand
            const string minor = "minor";
            const string major = "major";
            const string grand = "grand";
            switch (jackpotId)
            {
                case 0:
                    return minor;
                case 1:
                    return major;
                case 2:
                    return grand;
            }
            return minor;
        }
        private WheelInfo GetNextWheel()
        {
            // Throws InvalidOperationException if asked for a third wheel, since only two are
            // queued.
            return _wheels.Dequeue();
        }
        /// <summary>
        /// Raised through WheelHelper when the controller reports the wheel has stopped, carrying
        /// the response captured when that wheel started.
        /// </summary>
        private void OnWheelStopped(WheelInfo wheel, BonusLevelResponse response)
        {
            var msg = new RoundMessage(MessageResult.BonusWin);
            // E.g. wheel 2 stopping on selection 3 gives 'wheel_2.item_3_win'.
            msg.SetValue(WinItemMsgKey, string.Format("wheel_{0}.item_{1}_win", wheel.Index, response.userSelection));
            if (response.bonusLevel == MultiplierWinRoundIndex)
            {
                var isMultiplierReceived = IsMultiplierReceived(response);
                // A positive levelAmount gives 'win_0', zero or negative 'win_1'; outcomes of any
                // other bonus level use 'win_2'.
                msg.SetValue(WinSoundStateMsgKey, string.Format("win_{0}", isMultiplierReceived ? "0" : "1"));
                if (isMultiplierReceived)
                {
                    // This multiplier total is sent before the BonusWin message built above.
                    var winMsg = new RoundMessage(MessageResult.BonusMultiplierSum);
                    winMsg.SetValue(TotalWinMsgKey, response.totalWin.ToShortenedString(4, 3, "#.###", default(Slots.Common.Utils.TypeExtensions.RoundingMode)));
                    MiniGameEngine.ProceedMessage(winMsg, false);
                }
            }
            else
            {
                msg.SetValue(WinSoundStateMsgKey, string.Format("win_{0}", "2"));
            }
            // The bonus ends when the server marks it won or when both wheels have been played.
            if (BonusGameState == BonusState.BonusWin || _wheels.Count == 0)
            {
                _totalWin = response.totalWin;
                // A zero-length action stands in for the next button, because no further wheel
                // follows.
                msg.DynamicActions.Add(NextButtonClickMsgKey, new EmptyIntervalAction(0f));
                MiniGameEngine.ProceedMessage(msg, false);
                // Order matters: BonusWin, then Finish, then the jump to the final round, whose
                // load starts the popup count-up.
                MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.Finish), false);
                var finishMessage = GetFinishMessage(response, GetFormula(response));
                var nextRoundMessage = new NextRoundMessage(GetFinalRoundIndex(response), finishMessage);
                MiniGameEngine.ProceedMessage(nextRoundMessage, false);
                if (response.bonusLevel == SecondWheelResultIndex)
                {
                    // levelAmount is read as a jackpot id and mapped through GetJackpotState.
                    EventAggregator.SendMessage<Slot153Events.BonusJackpotWin>(new Slot153Events.BonusJackpotWin(GetJackpotState(Convert.ToInt64(response.levelAmount))));
                }

            }
            else
            {
                var nextButton = MiniGameEngine.CurrentRound.Scene.FindById<ButtonNode>(string.Format(StartButtonObjectPatternId, wheel.Index));
                // The click runs as part of the message's actions, starting the next spin through
                // the stopped wheel's start button.
                msg.DynamicActions.Add(NextButtonClickMsgKey, new FuncIntervalAction(() => nextButton.DoClick(), true));
                MiniGameEngine.ProceedMessage(msg, false);
                MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.SelectionReady), false);
                MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.SecondRoundIdle), false);
            }
        }

        /// <summary>
        /// bonusLevel 1 with levelAmount -3 gives 2; with 5 or 0 it gives 1; any other bonus level
        /// gives 3.
        /// </summary>
        private int GetFinalRoundIndex(BonusLevelResponse response)
        {
            if (response.bonusLevel == MultiplierWinRoundIndex)
            {
                return IsFreeSpinsReceived(response) ? FreeSpinsWinRoundIndex : MultiplierWinRoundIndex;
            }
            return JackpotWinRoundIndex;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var message = base.GetFinishMessage(response, formula);
            message.SetValue(JackpotNameMsgKey, GetJackpotState(Convert.ToInt64(response.levelAmount)));
            return message;
        }

        private void StartFinalPopupAnimation()
        {
            // The skip button is shown while the total counts up; a click hides it and ends the
            // running action.
            var skipButton = MiniGameEngine.CurrentRound.Scene.FindById<ButtonNode>("skip_button");
            var totalWinTxt = MiniGameEngine.CurrentRound.Scene.FindById<BitmapTextNode>("totalwin_text");
            DisableSkip(skipButton, false);

            skipButton.Clicked += () =>
            {
                DisableSkip(skipButton, true);
                _actionActivator.End();
            };

            // Counts from 0 to _totalWin over BonusGameWinCountingTime seconds, showing rounded
            // values meanwhile and the exact total when done.
            var totalWinAct = new InterpolateIntervalAction<double>().WithParameters(Convert.ToSingle(CustomConfig.BonusGameWinCountingTime), 0, _totalWin, MathHelper.LinearInterpolation);
            totalWinAct.ValueChange += (x) => { totalWinTxt.TextRenderer.Text = Monosyne.Ext.TypeExtensions.ToCommaSeparatedString(Math.Round(x)); };
            totalWinAct.Done += () =>
            {
                DisableSkip(skipButton, true);
                totalWinTxt.TextRenderer.Text = Monosyne.Ext.TypeExtensions.ToCommaSeparatedString(_totalWin);
            };
            _actionActivator.Action = totalWinAct;
            _actionActivator.Start();
        }

        private void DisableSkip(ButtonNode skipButton, bool value)
        {
            // One flag drives both properties, so the button is either shown and usable or hidden
            // and disabled.
            skipButton.Hidden = value;
            skipButton.Disabled = value;
        }

        private bool IsMultiplierReceived(BonusLevelResponse response)
        {
            // The sign of levelAmount tells the first wheel's outcome: positive is a multiplier,
            // negative is free spins, zero is neither.
            return response.levelAmount > 0;
        }

        private bool IsFreeSpinsReceived(BonusLevelResponse response)
        {
            return response.levelAmount < 0;
        }

        /// <summary>
        /// Multiplier case: totalWin 500 with levelAmount 5 gives '100 X 5 = 500'; without a
        /// multiplier the prize is 1, giving '500 X 1 = 500'. Other levels add to the reel prize:
        /// 200 on reels with totalWin 1200 gives '200 + 1000 = 1200', each number passed through
        /// the comma formatter.
        /// </summary>
        private string GetFormula(BonusLevelResponse response)
        {
            double prize;
            if (response.bonusLevel == MultiplierWinRoundIndex)
            {
                prize = IsMultiplierReceived(response) ? response.levelAmount : 1;
                return GetFormula("X", response.totalWin / prize, prize, response.totalWin);
            }
            var prizeOnReels = response.bonusGamePrizes.FirstOrDefault();
            return GetFormula("+", prizeOnReels, response.totalWin - prizeOnReels, response.totalWin);
        }

        private string GetFormula(string sign, double val1, double val2, double val3)
        {
            return $"{StringFormater.StringSeparatedByCommaFromNumber(val1)} {sign} {StringFormater.StringSeparatedByCommaFromNumber(val2)} = {StringFormater.StringSeparatedByCommaFromNumber(val3)}";
        }

        protected override void OnRoundLoaded(object sender, EventArgs e)
        {
            base.OnRoundLoaded(sender, e);
            // Index 0 is the wheel round; every index from GetFinalRoundIndex is 1 or more, so
            // loading any final round starts the popup.
            if (MiniGameEngine.CurrentRoundIndex >= 1)
            {
                StartFinalPopupAnimation();
            }
        }


        #endregion

    }
}
