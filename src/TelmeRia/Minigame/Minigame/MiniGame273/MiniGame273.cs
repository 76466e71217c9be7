/*
 * A jackpot pick bonus built on MiniGame125 that reads the bonus id from the start parameters when
 * constructed and, in Initialize, dims the major and grand jackpot icons when that id is below
 * their thresholds. The top panel is hidden from Start until Stop. Each round response goes
 * through Progress to get a win id and step list, which become a fly-target point name and values
 * on the round message. The finish message first broadcasts bonus-ended and extra-win events, then
 * defers to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGame125;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Events;
using MinigameEngine.Core.Messaging;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using TopPanelEvents = TelmeRia.Slot.Events.TopPanelEvents;

namespace TelmeRia.Minigame.Minigame.MiniGame273
{
    public class MiniGame273 : MiniGame125.MiniGame125
    {
        /// <summary>
        /// Subtracted from icon ids in IconSelector: icon 5 becomes 3, the same value as
        /// JackpotGrandId.
        /// </summary>
        private const int JackpotIdOffset = 2;

        private const int ProgressiveIdOffset = 1;

        /// <summary>
        /// First placeholder is the group name from GetActiveProgressGroupName, second is the
        /// Progress step; "minor" at step 2 gives ui_progress.minor.point_center_2.
        /// </summary>
        private const string TargetFlyObjectTemplate = "ui_progress.{0}.point_center_{1}";

        private const string FlyTargetPointNameKey = "FlyTargetPointName";

        private const string WinId = "WinId";

        private const string WinProgress = "WinProgress";

        /// <summary>
        /// Client-side jackpot indices 0 to 3, used for icon names, progress groups and finish
        /// states; the server ids below differ, with major as 3 and grand as 4.
        /// </summary>
        private const int JackpotMiniId = 0;

        private const int JackpotMinorId = 1;

        private const int JackpotMajorId = 2;

        private const int JackpotGrandId = 3;

        private const int JackpotMajorServerId = 3;

        private const int JackpotGrandServerId = 4;

        /// <summary>
        /// Bonus-id thresholds checked in IsJackpotDimmed: an id below 20 dims major, and an id
        /// below 21 dims grand.
        /// </summary>
        private const int MajorBonusServerServerId = 20;

        private const int GrandBonusServerServerId = 21;

        private readonly int _bonusId;

        public MiniGame273(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int miniGameId = 273, int picksCount = 12) : base(gameService, startParams, game, miniGameId, picksCount)
        {
            // Read once here and kept for Initialize; a null ProgressiveBonus throws
            // NullReferenceException at construction.
            _bonusId = startParams.ProgressiveBonus.BonusId;
        }

        protected override void InitializeStartMessage(MinigameEngine.Infrastructure.Messaging.IRoundMessage initMessage, BonusLevelResponse response)
        {
            // Overwrites the response values with 0, 1, 2, 3 before the base class reads the
            // response.
            response.values = Enumerable.ToList(Enumerable.Range(0, 4));
            base.InitializeStartMessage(initMessage, response);
            // Runs after base initialization and exposes the prizes through the non-generic
            // IEnumerable, so any element type fits; Enumerable.Cast is deferred and is enumerated
            // only when AllValues is read.
            initMessage.AllValues = Enumerable.Cast<object>((System.Collections.IEnumerable) response.bonusGamePrizes);
        }

        protected override MinigameEngine.Infrastructure.Messaging.IRoundMessage GetFinishMessage(
            BonusLevelResponse response, 
            string formula = null)
        {
            // Both events go out before the base class builds the finish message.
            EventAggregator.SendMessage(new SlotEvents.BonusEnded(response.totalWin));
            EventAggregator.SendMessage(new SlotEvents.BonusExtraWin(response.winType));
            return base.GetFinishMessage(response, formula);
        }

        protected override void OnResponse(BonusLevelResponse response, int selection)
        {
            base.OnResponse(response, selection);
            if (BonusGameState == BonusState.Base)
            {
                // Applies only in the base state; midpoints round away from zero, so 12.5 becomes
                // 13 before the cast to long.
                double value = Math.Round((double)response.totalWin, MidpointRounding.AwayFromZero);
                ShareTotalWin = (long) value;
            }
        }

        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelEvents.TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelEvents.TopPanelVisible(true));
        }

        protected override MinigameEngine.Infrastructure.Messaging.IMessageCore GetMessage(
            BonusLevelResponse response, 
            MinigameEngine.Infrastructure.Messaging.MessageResult result)
        {
            // Mutates the response in place before Progress reads it, so each call lowers
            // levelAmount by one more, for example 3.0 becomes 2.0.
            response.levelAmount = response.levelAmount - 1.0;
            int winId = Progress.Readin(response);
            // Unknown win ids fall back to the "mini" group, so a name is always produced.
            string flyTargetPointName = GetFlyTargetPointName(winId);
            List<int> steps = Progress.GetSteps();
            var roundMessage = new RoundMessage(result)
            {
                SelectionArgs = GetSelectionArgs(response.userSelection)
            };
            roundMessage.SetValue(WinId, winId);
            roundMessage.SetValue(WinProgress, steps);
            roundMessage.SetValue(FlyTargetPointNameKey, flyTargetPointName);
            return roundMessage;
        }

        protected override void StartFinalPopupAnimation()
        {
            // Both buttons are looked up in the current round's scene, not in this minigame's
            // Scene.
            var backButton = MiniGameEngine.CurrentRound.Scene.FindById("back_button");
            var hideButton = MiniGameEngine.CurrentRound.Scene.FindById("skip_button");
            // Writes the total win with comma separators before the skip button is swapped for the
            // back button.
            MiniGameEngine.CurrentRound.Scene.FindById("totalWin_text").GetFormattedTextLine().Text =
                TotalWin.ToCommaSeparatedString();
            hideButton.Visible = false;
            hideButton.SetIsTouchable(false);
            backButton.Visible = true;
            backButton.SetIsTouchable(true);
        }

        public override void Initialize()
        {
            base.Initialize();
            var jackpotLocked = ((AbstractNode) Scene).FindById("jackpot_locked");
            // The dimmed check takes server ids 3 and 4, but the event is posted to client icons
            // icon_2 and icon_3.
            if (IsJackpotDimmed(JackpotMajorServerId))
            {
                ((GameComponent) jackpotLocked.FindById(string.Format("icon_{0}", JackpotMajorId))).PostStateMachineEvent("dimmed");
            }

            if (IsJackpotDimmed(JackpotGrandServerId))
            {
                ((GameComponent) jackpotLocked.FindById(string.Format("icon_{0}", JackpotGrandId))).PostStateMachineEvent("dimmed");
            }
        }

        protected override long IconSelector(long iconId)
        {
            return iconId - JackpotIdOffset;
        }

        private string GetFlyTargetPointName(int winId)
        {
            string activeProgressGroupName = GetActiveProgressGroupName(winId);
            int step = Progress.GetStep(winId);
            return string.Format(TargetFlyObjectTemplate, activeProgressGroupName, step);
        }

        /// <summary>
        /// With a bonus id of 20, major is not dimmed (20 &lt; 20 is false) but grand is (20 &lt;
        /// 21); any other jackpot id is never dimmed.
        /// </summary>
        private bool IsJackpotDimmed(int jackpotId)
        {
            switch (jackpotId)
            {
                case JackpotMajorServerId:
                    return _bonusId < MajorBonusServerServerId;
                case JackpotGrandServerId:
                    return _bonusId < GrandBonusServerServerId;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Maps client jackpot indices to progress group names; any index outside 0 to 3 falls back
        /// to "mini".
        /// </summary>
        private string GetActiveProgressGroupName(int winId)
        {
            switch (winId)
            {
                case JackpotMiniId:
                    return "mini";
                case JackpotMinorId:
                    return "minor";
                case JackpotMajorId:
                    return "major";
                case JackpotGrandId:
                    return "grand";
                default:
                    return "mini";
            }
        }

        /// <summary>
        /// Same index mapping as the progress groups, with the "_txt" suffix; unknown ids fall back
        /// to "mini_txt".
        /// </summary>
        protected override string GetFinishJackpotState(int jackpotId)
        {
            switch (jackpotId)
            {
                case JackpotMiniId:
                    return "mini_txt";
                case JackpotMinorId:
                    return "minor_txt";
                case JackpotMajorId:
                    return "major_txt";
                case JackpotGrandId:
                    return "grand_txt";
                default:
                    return "mini_txt";
            }
        }
    }
}
