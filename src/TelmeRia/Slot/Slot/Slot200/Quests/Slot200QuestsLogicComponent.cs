/*
 * Keeps the quest display in step with the QUEST_FEATURE values of the current response. On game
 * init it sets each quest's task and prizes; after the main reels stop it plays a win for each
 * finished quest, switches to the new task and updates the prizes; a bet change only rescales
 * prizes. After each init or stop it stores the quests by id as the previous state, so a later win
 * animation uses the task just completed, and it sends the icons to highlight in the hotspots for
 * the current tasks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot200.Quests
{
    internal class Slot200QuestsLogicComponent : ListenerSlotComponent,
        IListener<BetChanged>
    {
        private const int QuestTextUpdateDelay = 400;

        private const int IconInHotSpotsTaskId = 1;

        private const int WildInHotSpotsTaskId = 2;

        private const int AllMonstersOnAReelTaskId = 3;

        private readonly IQuestAnimation _animator;

        /// <summary>
        /// Quests from the last init or stop, keyed by quest id; AnimateQuestWinAsync reads it
        /// before it is replaced, so it holds the tasks that have just finished.
        /// </summary>
        private IReadOnlyDictionary<int, QuestInfoResponse> _previous;

        /// <summary>
        /// Keyed by a quest's position in the list, not by its id, e.g. the second quest maps to
        /// icon 4.
        /// </summary>
        private readonly Dictionary<int, int> MapQuestIndexToMonsterIconIdTo = new Dictionary<int, int>
        {
            { 0, 3 },
            { 1, 4 },
            { 2, 5 }
        };

        /// <summary>
        /// Reset on each reel stop, so at most one reel highlight plays per stop even when several
        /// quests finish the all-monsters task.
        /// </summary>
        private bool _animatedReelMonster;

        public Slot200QuestsLogicComponent(IQuestAnimation animator)
        {
            _animator = animator;
        }

        /// <summary>
        /// Casts the environment to the multi-engine one and takes engine 0; Subscribe and
        /// Unsubscribe need this cast to succeed.
        /// </summary>
        private TelmeRia.Core.ReelEngine MainEngine =>
            ((TelmeRia.Shared.Slot.MultiEngine.MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[
                0];

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Entered += OnInitGame;
            MainEngine.SlotsStoped += OnSlotsStoped;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.Entered -= OnInitGame;
            }

            MainEngine.SlotsStoped -= OnSlotsStoped;
            base.Unsubscribe();
        }

        /// <summary>
        /// Only prizes depend on the bet, so tasks and the previous state stay as they are.
        /// </summary>
        public void Handle(BetChanged message)
        {
            foreach (var model in GetQuests())
            {
                UpdateQuestPrize(model);
                UpdateMainPrize(model);
            }
        }

        private void OnInitGame()
        {
            var allQuests = GetQuests();
            foreach (var model in allQuests)
            {
                InitQuests(model);
            }

            SetAsPrevious(allQuests);

            NotifyAboutValidIconsInHotspots(allQuests);
        }

        private async void OnSlotsStoped()
        {
            _animatedReelMonster = false;

            var allQuests = GetQuests();
            // Quests are handled one after another, so each finished quest's 400 ms pause adds to
            // the next one's wait; the previous state is replaced only after all of them.
            foreach (var quest in allQuests)
            {
                await UpdateQuestAsync(quest.Id, quest);
            }

            SetAsPrevious(allQuests);

            NotifyAboutValidIconsInHotspots(allQuests);
        }

        private async Task UpdateQuestAsync(int questId, QuestInfoResponse model)
        {
            if (model.TaskFinished)
            {
                // The win animation is started but not awaited; only the fixed pause delays the
                // switch to the new task.
                AnimateQuestWinAsync(questId);
                await Task.Delay(QuestTextUpdateDelay);
            }

            _animator.SetQuest(questId, model.TaskId);

            UpdateQuestPrize(model);
            UpdateMainPrize(model);
        }

        private Task AnimateQuestWinAsync(int questId)
        {
            // Uses the previous task, since the response already holds the quest's next task.
            if (_previous[questId].TaskId == AllMonstersOnAReelTaskId && !_animatedReelMonster)
            {
                var reelIndex = GetAllMonstersReelIndex();
                if (reelIndex >= 0)
                {
                    _animator.HighlightReel(reelIndex);
                    _animatedReelMonster = true;
                }
            }

            return _animator.ShowQuestWinAsync(questId, _previous[questId].TaskId);
        }

        private void InitQuests(QuestInfoResponse model)
        {
            _animator.SetQuest(model.Id, model.TaskId);
            UpdateMainPrize(model);
            UpdateQuestPrize(model);
        }

        private void SetAsPrevious(IList<QuestInfoResponse> quests)
        {
            _previous = quests.ToDictionary(x => x.Id, y => y);
        }

        private IList<QuestInfoResponse> GetQuests()
        {
            return CurrentResponse.GetFeatureValues<QuestInfoResponse>("QUEST_FEATURE");
        }

        private void UpdateQuestPrize(QuestInfoResponse model)
        {
            // The quest prize scales with the total bet value, e.g. prize 5 at a total of 2 shows
            // 10.
            var prize = model.Prize * MachineEnvironment.BetManager.TotalFeatureValue;
            _animator.SetQuestPrize(model.Id, prize);
        }

        private void UpdateMainPrize(QuestInfoResponse model)
        {
            // The main prize adds the pool on top, e.g. balance 3 at a total of 2 with pool 100
            // shows 106.
            double prize = model.Balance * MachineEnvironment.BetManager.TotalFeatureValue + model.PrizePool;
            _animator.SetMainPrize(model.Id, prize);
        }

        private int GetAllMonstersReelIndex()
        {
            // Returns the first reel whose visible icons include every id in
            // Slot200Constants.AllMonsterIds, or -1 when none does.
            for (int i = 0; i < CurrentResponse.ViewReels.Count; i++)
            {
                if (Slot200Constants.AllMonsterIds.All(x => CurrentResponse.ViewReels[i].Contains(x)))
                {
                    return i;
                }
            }

            return -1;
        }

        private void NotifyAboutValidIconsInHotspots(IList<QuestInfoResponse> quests)
        {
            var icons = new List<int>();
            // Task 1 adds the icon for the quest's position, task 2 adds icon id 2 and other tasks
            // add nothing; the list is sent even when empty.
            for (int index = 0; index < quests.Count; index++)
            {
                switch (quests[index].TaskId)
                {
                    case IconInHotSpotsTaskId:
                        icons.Add(MapQuestIndexToMonsterIconIdTo[index]);
                        break;
                    case WildInHotSpotsTaskId:
                        icons.Add(2);
                        break;
                }
            }

            MachineEnvironment.EventAggregator.SendMessage(new HighlightIconsInHotspotsEvent(icons));
        }
    }
}
