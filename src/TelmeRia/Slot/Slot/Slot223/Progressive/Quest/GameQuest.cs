/*
 * Tracks the current quest, tier and lamp from spin responses and drives the quest view from them.
 * It keeps two snapshots: QuestInfo, filled by ParseProgressiveStates, and PrevQuestInfo, filled
 * by BackupQuestInfo. The comparison properties decide which view calls animate and which skip,
 * and they measure change since the last backup. Progress and reel updates reach the view through
 * UpdateProgress and UpdateReels, passed as callbacks to the async lamp and tier animations. View
 * quest changes are re-raised as QuestChanged with the current quest index.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot223;
using Monosyne;
using System;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot223.Progressive.Quest
{
    internal class GameQuest
    {
        private readonly QuestView QuestView;
        private readonly ISlot223QuestConfig _questConfig;
        /// <summary>
        /// Snapshot of the latest parsed response; overwritten field by field on each
        /// ParseProgressiveStates call.
        /// </summary>
        private readonly QuestInfo QuestInfo = new QuestInfo();
        /// <summary>
        /// Snapshot from the last BackupQuestInfo call; before the first backup it holds a fresh
        /// QuestInfo.
        /// </summary>
        private readonly QuestInfo PrevQuestInfo = new QuestInfo();

        public event Action<int> QuestChanged;
        public int Index => QuestInfo.Index;
        public bool IsNewQuest => !PrevQuestInfo.Index.Equals(QuestInfo.Index);
        public bool IsNewTier => !PrevQuestInfo.TierIndex.Equals(QuestInfo.TierIndex);
        public bool IsQuestHasProgress => QuestInfo.Progress > PrevQuestInfo.Progress;
        public double WinAmount => QuestInfo.WinAmount;
        /// <summary>
        /// A different lamp index between the two snapshots counts as a completed quest and selects
        /// the animated lamp path in ActivateLampAsync.
        /// </summary>
        private bool IsQuestCompleted => PrevQuestInfo.LampIndex != QuestInfo.LampIndex;

        public GameQuest(AbstractNode questScene, ISlot223QuestConfig questConfig, IFramePulse framePulse)
        {
            QuestView = new QuestView(questScene, framePulse);
            QuestView.QuestChanged += OnQuestChanged;
            _questConfig = questConfig;
        }
        
        public void ParseProgressiveStates(SpinResponse response)
        {
            // The quest and tier progress values are used as indexes into the config arrays. For
            // example, quest progress 2 picks QuestsProgressIds[2], QuestsTypes[2] and
            // QuestsReels[2], so each array needs an entry for every index the server can report.
            var questProgressIndex = GetProgress(response, _questConfig.QuestProgressId);
            var tierProgressIndex = GetProgress(response, _questConfig.TierProgressId);
            var questProgressId = _questConfig.QuestsProgressIds[questProgressIndex];
            var lampProgressId = _questConfig.LampProgressIds[tierProgressIndex];
            QuestInfo.Index = questProgressIndex;
            QuestInfo.TierIndex = tierProgressIndex;
            QuestInfo.Type = _questConfig.QuestsTypes[questProgressIndex];
            QuestInfo.Progress = GetProgress(response, questProgressId);
            QuestInfo.Size = GetSize(response, questProgressId);
            QuestInfo.Reels = _questConfig.QuestsReels[questProgressIndex];
            QuestInfo.LampIndex = GetProgress(response, lampProgressId);
            QuestInfo.LampCount = GetSize(response, lampProgressId);
            QuestInfo.WinAmount = GetWinAmount(response, lampProgressId);
            // When the quest index changed, the previous quest's own progressive is re-read from
            // this response so SetMaxProgress can show its final bar. OldProgress keeps the value
            // from before that re-read so growth can be detected.
            if (IsNewQuest)
            {
                var prevProgressId = _questConfig.QuestsProgressIds[PrevQuestInfo.Index];
                PrevQuestInfo.OldProgress = PrevQuestInfo.Progress;
                PrevQuestInfo.Progress = GetProgress(response, prevProgressId);
            }
        }

        public void BackupQuestInfo()
        {
            QuestInfo.CopyTo(PrevQuestInfo);
        }

        private int GetProgress(SpinResponse response, int id)
        {
            var state = response.GetProgressiveState(id);
            return state.currentProgress;
        }
        
        private double GetWinAmount(SpinResponse response, int id)
        {
            var state = response.GetProgressiveState(id); 
            // The prize is counted only when the named checkpoint exists, as value times average
            // bet (5 × 2.0 gives 10); otherwise it is 0.
            bool hasCheckpoint = state.TryGetCheckpoint("COLLECT_AVERAGE_WITH_CURRENT_BET_MULTIPLIER_PRIZE", out var checkpoint);
            return hasCheckpoint ? checkpoint.ValueAsDouble() * checkpoint.averageBet : 0;
        }
        
        private int GetSize(SpinResponse response, int id)
        {
            var state = response.GetProgressiveState(id); 
            return state.progressiveSize;
        }

        public void ActivateQuest(bool isDimmed)
        {
            QuestView.ActivateQuest(QuestInfo.Type, isDimmed);
        }
        
        public Task ActivateQuestAsync()
        {
            return QuestView.ActivateQuestAsync(QuestInfo.Type);
        }

        public void ActivateLamp()
        {
            QuestView.ActivateLamp(QuestInfo.LampIndex);
        }

        public Task ActivateLampAsync()
        {
            return IsQuestCompleted 
                ? QuestView.ActivateLampAsync(QuestInfo.LampIndex, UpdateProgress, UpdateReels) 
                : QuestView.ActivateLampWithoutAnimationAsync(QuestInfo.LampIndex, UpdateProgress, UpdateReels);
        }
        
        public Task EndTierAsync(TierWinType winType)
        {
            // Ending a tier uses the previous snapshot's quest type together with the current lamp
            // index.
            return QuestView.EndTierAsync(QuestInfo.LampIndex, PrevQuestInfo.Type, winType, UpdateProgress, UpdateReels);
        }

        public void ActivateTier(bool isDimmed)
        {
            QuestView.ActivateTier(QuestInfo.TierIndex, isDimmed);
        }

        public Task ActivateTierAsync()
        {
            // Without a tier change no animation runs and an already completed task is returned.
            if (!IsNewTier) return Task.CompletedTask;
            return QuestView.ActivateTierAsync(QuestInfo.TierIndex);
        }

        public void UpdateProgress()
        {
            QuestView.SetProgress(QuestInfo.Progress, QuestInfo.Size);
            // The update effect plays only when progress grew since the backup: 3 to 4 plays it, 4
            // to 4 does not.
            if (QuestInfo.Progress > PrevQuestInfo.Progress)
            {
                QuestView.ShowProgressUpdate();
            }
        }

        public void SetMaxProgress()
        {
            // Shows the previous quest at the progress re-read in ParseProgressiveStates. The
            // effect plays only if that value exceeds the one kept in OldProgress.
            QuestView.SetProgress(PrevQuestInfo.Progress, PrevQuestInfo.Size);
            if (PrevQuestInfo.Progress > PrevQuestInfo.OldProgress)
            {
                QuestView.ShowProgressUpdate();
            }
        }

        public void UpdateReels()
        {
            QuestView.SetReels(QuestInfo.Reels);
        }

        private void OnQuestChanged()
        {
            QuestChanged?.Invoke(QuestInfo.Index);
        }
    }
}
