/*
 * Manages two quest panels, left and right, as a pair. Each panel is a GameQuest built from its
 * scene node and its config, and every operation is applied to both. Spin responses are parsed
 * into both quests. Init applies their state without waiting. UpdateAsync plays the completion
 * sequence: full progress, a pause, a win tooltip, then either ending the tier or moving to the
 * next lamp and quest. Quest-change notifications, whether raised by a quest or sent explicitly,
 * go out as Slot223Events.QuestChanged messages through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ContentSystem.ContentCoreComponents;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Extensions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot223;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Infra.GameObjectScheduling;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot223.Progressive.Quest
{
    /// <summary>
    /// Mutable record of one quest's state; its fields carry no checks, so the ranges are whatever
    /// the writer stores.
    /// </summary>
    internal class QuestInfo
    {
        public int Index;
        public QuestType Type;
        public int Progress;
        public int OldProgress;
        public int Size;
        public int LampIndex;
        public int LampCount;
        public int TierIndex;
        public string Reels;
        public double WinAmount;

        /// <summary>
        /// Overwrites all ten fields of dest, which must not be null; Reels is a string, so both
        /// objects end up sharing the same immutable value.
        /// </summary>
        public void CopyTo(QuestInfo dest)
        {
            dest.Index = Index;
            dest.Type = Type;
            dest.Progress = Progress;
            dest.OldProgress = OldProgress;
            dest.Size = Size;
            dest.LampIndex = LampIndex;
            dest.LampCount = LampCount;
            dest.TierIndex = TierIndex;
            dest.Reels = Reels;
            dest.WinAmount = WinAmount;
        }
    }

    internal class GameQuestManager
    {
        /// <summary>
        /// Holds exactly two quests, left first; CurrentQuestIndex reads only the left one's Index.
        /// </summary>
        private readonly IReadOnlyList<GameQuest> Quests;
        private readonly IEventAggregator _eventAggregator;
        private readonly AbstractNode _questWinTooltipScene;
        /// <summary>
        /// Milliseconds passed to Task.Delay between showing full progress and the rest of the
        /// completion sequence.
        /// </summary>
        private const int DelayAfterMaxProgress = 700;

        public int CurrentQuestIndex => Quests.First().Index;

        /// <summary>
        /// These flags are true if either quest reports them, and WinAmount adds both quests' wins,
        /// so a left win of 100 and a right win of 0 give 100 and the tooltip still shows.
        /// </summary>
        private bool IsNewQuest => Quests.Any(x => x.IsNewQuest);
        private bool IsNewTier => Quests.Any(x => x.IsNewTier);
        private bool IsQuestHasProgress => Quests.Any(x => x.IsQuestHasProgress);
        private double WinAmount => Quests.Sum(x => x.WinAmount);

        public GameQuestManager(
            Slot223Config slotConfig,
            IEventAggregator eventAggregator,
            IFramePulse framePulse,
            GameComponent slotScene,
            AbstractNode leftQuestScene,
            AbstractNode rightQuestScene)
        {
            Quests = new List<GameQuest>
            {
                new GameQuest(leftQuestScene, slotConfig.LeftQuest, framePulse),
                new GameQuest(rightQuestScene, slotConfig.RightQuest, framePulse)
            };
            // Either quest raising QuestChanged is forwarded as an aggregator message with the
            // index it supplies.
            Quests.ForEach(x => x.QuestChanged += OnQuestChanged);
            _eventAggregator = eventAggregator;
            // The tooltip node is looked up once, by id, in the whole slot scene rather than in
            // either quest scene.
            _questWinTooltipScene = slotScene.FindById<AbstractNode>("quest_complete_tooltip");
        }

        /// <summary>
        /// Parses first and backs up second, so right after initialisation the backup matches the
        /// current response.
        /// </summary>
        public void InitQuestInfo(SpinResponse response)
        {
            Quests.ForEach(x => x.ParseProgressiveStates(response));
            Quests.ForEach(x => x.BackupQuestInfo());
        }

        /// <summary>
        /// The reverse order keeps the backup from before this response is parsed, leaving the
        /// previous and the new state side by side.
        /// </summary>
        public void UpdateQuestInfo(SpinResponse response)
        {
            Quests.ForEach(x => x.BackupQuestInfo());
            Quests.ForEach(x => x.ParseProgressiveStates(response));
        }

        /// <summary>
        /// Applies the current state without waiting: quest, lamp and tier visuals, then progress
        /// and reels, and finally announces the left quest's index.
        /// </summary>
        public void Init(bool isDimmed)
        {
            ActivateQuest(isDimmed);
            ActivateLamp();
            ActivateTier(isDimmed);
            UpdateProgress();
            UpdateReels();
            SendQuestChangeEvent(CurrentQuestIndex);
        }

        public async Task UpdateAsync(SpinResponse response)
        {
            if (IsNewQuest)
            {
                // Progress is forced to its maximum before the delay, so a finished quest is shown
                // full for 700 ms before anything else happens.
                SetMaxProgress();

                await Task.Delay(DelayAfterMaxProgress);

                if (WinAmount > 0)
                {
                    // The tooltip animation is awaited, so the tier or lamp changes below start
                    // only after it has finished.
                    await ShowQuestCompletedTooltip(WinAmount);
                }

                if (IsNewTier)
                {
                    await EndTierAsync();

                    // After a tier ends, the next tier, lamp and quest are applied at once only
                    // when this response starts no scatter minigame, scatter or bonus; otherwise
                    // they stay as EndTierAsync left them.
                    if (!response.IsScatterTypeMinigame() && !response.IsScatter && !response.IsBonus)
                    {
                        ActivateTier(false);
                        ActivateLamp();
                        ActivateQuest(false);
                        SendQuestChangeEvent(CurrentQuestIndex);
                    }
                }
                else
                {
                    // With no tier change, the lamp and quest transitions run in parallel, and the
                    // method continues only when both have completed.
                    await Task.WhenAll(
                        ActivateLampAsync(),
                        ActivateQuestAsync());
                }

                // Reel labels are refreshed only when a new quest started, whereas progress below
                // is refreshed on every call.
                UpdateReels();
            }

            UpdateProgress();
        }

        private Task ShowQuestCompletedTooltip(double winAmount)
        {
            // The amount is written before the show animation starts, so it is already correct
            // when the tooltip appears.
            _questWinTooltipScene.FindById<AbstractTextRendererNode>("coins_txt").TextRenderer.Text = winAmount.ToCommaSeparatedString();

            return _questWinTooltipScene.Game.FramePulse.StartActionAsync(_questWinTooltipScene.GetAnimation("show"));
        }

        private void ActivateQuest(bool isDimmed)
        {
            Quests.ForEach(x => x.ActivateQuest(isDimmed));
        }

        private Task ActivateQuestAsync()
        {
            return Task.WhenAll(Quests.Select(x => x.ActivateQuestAsync()));
        }

        private void ActivateLamp()
        {
            Quests.ForEach(x => x.ActivateLamp());
        }

        private Task EndTierAsync()
        {
            // Each quest is judged on its own flag: if only the left quest has a new tier, the
            // left one plays Win and the right one plays Lose.
            return Task.WhenAll(Quests.Select(x =>
                x.EndTierAsync(x.IsNewTier ? TierWinType.Win : TierWinType.Lose)));
        }

        private Task ActivateLampAsync()
        {
            return Task.WhenAll(Quests.Select(x => x.ActivateLampAsync()));
        }

        private void ActivateTier(bool isDimmed)
        {
            Quests.ForEach(x => x.ActivateTier(isDimmed));
        }

        private Task ActivateTierAsync()
        {
            return Task.WhenAll(Quests.Select(x => x.ActivateTierAsync()));
        }

        private void UpdateProgress()
        {
            Quests.ForEach(x => x.UpdateProgress());
        }

        private void SetMaxProgress()
        {
            Quests.ForEach(x => x.SetMaxProgress());
        }

        private void UpdateReels()
        {
            Quests.ForEach(x => x.UpdateReels());
        }

        private void SendQuestChangeEvent(int questIndex)
        {
            // The message is sent without awaiting the returned task, so callers carry on before
            // any handler has run.
            _eventAggregator.SendMessageAsync(new Slot223Events.QuestChanged(questIndex));
        }

        private void OnQuestChanged(int questIndex)
        {
            SendQuestChangeEvent(questIndex);
        }
    }
}
