/*
 * A wheel-spin minigame drives the 14-sector scene object wheel_1. Each response becomes a single
 * Jump message carrying StartWheel and StopWheel timed actions. The start action rebuilds the
 * rotation controller from the angle saved after the previous stop and subscribes to its
 * WheelStopped event. The stop handler then sends either a Win message or, once the bonus has
 * finished, the Finished and last-round messages straight to the engine. A free-spin prize stores
 * its spin count in _freeSpinWinCount. That count makes Stop raise FreeSpinWin and makes
 * OnRoundReady wire the last round's start button to end the minigame.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Minigame.RobinHood;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Events.BonusEndEvents;
using TelmeRia.Slot.SlotCommon.Slot106;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Actions.Params;
using Monosyne.Assets;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tasks;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Widgets;
using Monosyne.Geometry;

namespace TelmeRia.Minigame.MiniGame185
{
    public class MiniGame185Shop2 : MiniGamePluginV3<BonusLevelResponse<BonusPrizeMessage>>
    {
        private const string WheelSceneObject = "wheel_1";
        private const string WinStateKey = "winState";
        private const string WinFreeSpinValue = "win_freespin";
        private const int SectorsCount = 14;
        private const int StartDuration = 2000;
        private const int StopDuration = 2400;
        private const int RotationDuration = 300;
        private const float RotationFrequency = 1f;

        /// <summary>
        /// This wheel is shared by both timed actions. Its Controller is replaced on every spin.
        /// </summary>
        protected WheelInfo _wheel;
        /// <summary>
        /// Holds the resting angle in degrees after the last stop. The next controller is created
        /// with it so the new spin starts where the wheel came to rest.
        /// </summary>
        private float _offset;
        /// <summary>
        /// Stays zero unless a finished bonus paid free spins. Both Stop and OnRoundReady check it.
        /// </summary>
        private int _freeSpinWinCount;

        public MiniGame185Shop2(IGameService gameService, MinigameStartParams startParams, SlotsGame game,
            int subGameId = 185) : base(subGameId, gameService, startParams, game)
        {
        }

        public override void Initialize()
        {
            // The first controller starts at offset 0. GetStartWheelAnimation replaces it before
            // each spin.
            _wheel = new WheelInfo
            {
                SectorsCount = SectorsCount,
                StartDuration = StartDuration,
                StopDuration = StopDuration,
                RotationDuration = RotationDuration,
                Controller = CreateRotationController(SectorsCount),
                RotationFrequency = RotationFrequency
            };
        }

        public override void Stop()
        {
            base.Stop();

            // FreeSpinWin is raised only when free spins were won.
            if(_freeSpinWinCount > 0)
                EventAggregator.SendMessage(new FreeSpinWin(_freeSpinWinCount));
        }

        protected override string GetConfigFileName()
        {
            return "bonus/config2.xml";
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse<BonusPrizeMessage> bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // A fresh start shows the average bet as its total.
            initMessage.SetValue("TotalWinResult", bonusMessage.averageBet);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse<BonusPrizeMessage> bonusMessage)
        {
            var message = new RoundMessage
            {
                Result = MessageResult.Start
            };

            // On restore, the total already won is shown if it is positive, and the average bet is
            // shown otherwise.
            message.SetValue("TotalWinResult", bonusMessage.totalWin > 0 ? bonusMessage.totalWin : bonusMessage.averageBet);

            return new NextRoundMessage(0, message);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse<BonusPrizeMessage> response, int localSelection)
        {
            var selectionMessage = new RoundMessage
            {
                Result = MessageResult.Jump
            };

            // Both actions are built here but run when the engine plays the message. The stop
            // lambda reads wheel.Controller only when it runs, so it reaches the controller the
            // start action created.
            selectionMessage.DynamicActions.Add("StartWheel", GetStartWheelAnimation(response, _wheel));
            selectionMessage.DynamicActions.Add("StopWheel", GetStopWheelAnimation(GetStopSector(response), _wheel));

            yield return selectionMessage;
        }

        private int GetStopSector(BonusLevelResponse<BonusPrizeMessage> response)
        {
            // winningSet is used directly as the wheel sector.
            return response.winningSet;
        }

        protected AbstractIntervalAction GetStartWheelAnimation(BonusLevelResponse<BonusPrizeMessage> response, WheelInfo wheel)
        {
            var actionPreparation = new FuncIntervalAction(
                () =>
                {
                    // The controller is built inside the action so it uses the _offset saved by
                    // the previous spin's stop handler.
                    wheel.Controller = CreateRotationController(wheel.SectorsCount, _offset);
                    StartWheel(response, wheel);
                }, true);

            // The sequence rebuilds and starts the wheel, then waits StartDuration.
            return new SequenceInterval(actionPreparation, new DelayAction(wheel.StartDuration));
        }

        private RobinHoodWheelController CreateRotationController(int sectorsCount, float offset = 0)
        {
            // The cast throws InvalidCastException if wheel_1 is not a GameComponent.
            var wheel = (GameComponent) Scene.FindById(WheelSceneObject);
            return new RobinHoodWheelController(wheel, sectorsCount, offset);
        }

        private void StartWheel(BonusLevelResponse<BonusPrizeMessage> response, WheelInfo wheel)
        {
            wheel.Controller.Start(wheel.StartDuration, wheel.RotationFrequency);
            // Handlers attach to the fresh controller. Earlier subscriptions stay on the
            // controllers that were replaced.
            wheel.Controller.WheelStopped += () => OnWheelStopped(response);
            wheel.Controller.SectorChanged += wheel.SectorChanged;
        }

        protected AbstractIntervalAction GetStopWheelAnimation(int stopSector, WheelInfo wheel)
        {
            // Maps the result sector to the controller's counting direction. For example, sector 3
            // becomes (14 − 3) % 14 = 11. Sector 0 gives 14 % 14 = 0, so the modulo keeps the
            // value within 0..13.
            int sectorForController = (wheel.SectorsCount - stopSector)%wheel.SectorsCount;

            int delay;

            var actionStop = new FuncIntervalAction(
                () => { wheel.Controller.Stop(sectorForController, wheel.StopDuration, out delay); }, true);

            // The sequence waits RotationDuration, then asks the controller to stop on the sector,
            // then waits StopDuration.
            return new SequenceInterval(new DelayAction(wheel.RotationDuration), actionStop,
                new DelayAction(wheel.StopDuration));
        }

        private void OnWheelStopped(BonusLevelResponse<BonusPrizeMessage> response)
        {
            var stopSector = response.winningSet;
            // Sector 3 gives −11/14 × 360 ≈ −282.86 degrees. Sector 0 gives −360 % 360, which is
            // 0.
            _offset = GetOffsetForWheelSector(stopSector);

            if (BonusGameState == BonusState.Finished)
            {
                ProcessEndMessages(response);
            }
            else
            {
                ProcessWinResult(response);
            }
        }

        private void ProcessEndMessages(BonusLevelResponse<BonusPrizeMessage> response)
        {
            var winMessage = new RoundMessage
            {
                Result = MessageResult.Finished
            };

            // Drops any fractional part of the total win before it is shown.
            var totalWin = System.Math.Truncate((double)response.totalWin);
            // Here winningSet is matched against prize ids. First throws if no prize has that id.
            var resultMessage = response.bonusPrizeMessages.First(b => b.id == response.winningSet);

            if (resultMessage.type == BonusPrizeType.BI_FREE_SPIN)
            {
                // A free-spin prize shows its spin count instead of a coin total, and it keeps the
                // count for Stop and OnRoundReady.
                _freeSpinWinCount = resultMessage.freeSpinsNumber;
                winMessage.SetValue(WinStateKey, WinFreeSpinValue);
                winMessage.SetValue("TotalWinResult", _freeSpinWinCount);
            }
            else
            {
                winMessage.SetValue(WinStateKey, "win");
                winMessage.SetValue("TotalWinResult", totalWin);
            }

            // The Finished message goes to the engine before the last-round message is built and
            // sent.
            MiniGameEngine.ProceedMessage(winMessage);

            var roundMessage = GetFinishMessage(response);

            if (resultMessage.type == BonusPrizeType.BI_FREE_SPIN)
            {
                roundMessage.SetValue("resultState", "freespins");
                roundMessage.SetValue("TotalWinResult", _freeSpinWinCount);
            }
            else
            {
                roundMessage.SetValue("resultState", "init");
                roundMessage.SetValue("TotalWinResult", totalWin);
            }

            roundMessage.SetValue("titleState", GetTitleState(resultMessage));
            var nextRoundMessage = new NextRoundMessage(MiniGameEngine.LastRoundIndex, roundMessage);

            MiniGameEngine.ProceedMessage(nextRoundMessage);
            SendProgressiveCompletedEvent();
        }

        private string GetTitleState(BonusPrizeMessage bonusPrizeMessage)
        {
            // BI_WIN_WISE prizes with a non-zero jackpotId give "major" and those with zero give
            // "minor". Every other type gives "default".
            if (bonusPrizeMessage.type == BonusPrizeType.BI_WIN_WISE)
            {
                return bonusPrizeMessage.jackpotId != 0 ? "major" : "minor";
            }

            return "default";
        }

        private void ProcessWinResult(BonusLevelResponse<BonusPrizeMessage> response)
        {
            var winMessage = new RoundMessage
            {
                Result = MessageResult.Win
            };

            // A non-final spin only reports the truncated running total.
            winMessage.SetValue("TotalWinResult", System.Math.Truncate((double)response.totalWin));

            MiniGameEngine.ProceedMessage(winMessage);
        }

        private float GetOffsetForWheelSector(int sector)
        {
            return -(SectorsCount - sector)/(float) SectorsCount*360%360;
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            // Only the last round after a free-spin win needs the button hook.
            if (e.RoundIndex != MiniGameEngine.LastRoundIndex || _freeSpinWinCount == 0)
                return;

            var button = MiniGameEngine.CurrentRound.Scene.BfSearch<ButtonNode>("start_button");
            // Clicking start ends the minigame with an empty GameMessage. A handler is added each
            // time this round becomes ready and passes the check above.
            button.Clicked += () => OnMiniGameEnded(this, new GameMessage());
        }
    }
}
