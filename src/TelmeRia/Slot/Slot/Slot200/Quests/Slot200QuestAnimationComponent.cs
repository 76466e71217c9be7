/*
 * Drives the display of three quest panels and a reel highlight on the slot scene. Initialize
 * finds each panel's holder by a numbered id and collects its prize texts, info node and character
 * into a QuestControls, so it must run before any setter is called. The setters then either write
 * formatted prize numbers into a panel's text nodes or post state-machine events whose names are
 * built from the quest, task or reel index.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot200.Quests;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot200.Quests {
	internal class Slot200QuestAnimationComponent : SlotComponent, IQuestAnimation {
		private const int QuestsCount = 3;
		/// <summary>
		/// Filled with 0, 1 and 2 in Initialize, giving progressive_prize_0 to progressive_prize_2.
		/// </summary>
		private const string QuestHolderId = "progressive_prize_{0}";
		private const string MainPrizePoolId = "prize_pool";
		private const string QuestPrizeTextId = "prize_quest";
		private const string QuestInfoId = "quest_info";
		private const string CharacterId = "char";
		private const string HighlightReelId = "all_highs_reel";
		
		private List<QuestControls> _quests;
		private AbstractNode _reelHighlight;
		
		public override void Initialize() {
			base.Initialize();
			_quests = new List<QuestControls>();
			for (int i = 0; i < QuestsCount; i++) {
				AbstractNode questHolder = MachineEnvironment.SlotScene.FindById(string.Format(QuestHolderId, i));
				var mainPrize = questHolder.FindById<BitmapTextNode>(MainPrizePoolId);
				var questInfo = questHolder.FindById<AbstractNode>(QuestInfoId);
				var questPrize = questHolder.FindById<BitmapTextNode>(QuestPrizeTextId);
				var character = questHolder.FindById<AbstractNode>(CharacterId);
				_quests.Add(new QuestControls(mainPrize, questInfo, questPrize, character));
			}
			_reelHighlight = MachineEnvironment.SlotScene.FindById<AbstractNode>(HighlightReelId);
		}
		
		/// <summary>
		/// questIndex indexes the list built in Initialize, so it must be 0 to 2; any other value
		/// throws.
		/// </summary>
		public void SetQuestPrize(int questIndex, long prize) {
			_quests[questIndex].QuestPrize.TextRenderer.Text = prize.ToShortNotationWithComma();
		}
		public void SetQuest(int questIndex, int newQuestId) {
			_quests[questIndex].QuestInfo.PostStateMachineEvent(string.Format("quest_{0}", newQuestId));
		}
		public void SetMainPrize(int questIndex, double prize) {
			_quests[questIndex].MainPrize.TextRenderer.Text = prize.ToCommaSeparatedString();
		}
		public void HighlightReel(int reelIndex) {
			_reelHighlight.PostStateMachineEvent(string.Format("reel_{0}", reelIndex));
		}

		/// <summary>
		/// Completes only when both events have finished: for quest 1 and task 4, panel 1's
		/// character gets "win" and its info node gets "quest_4_win".
		/// </summary>
		public Task ShowQuestWinAsync(int questIndex, int taskId) {
			Task characterTask = _quests[questIndex].Character.PostStateMachineEventAsync("win");
			Task questInfoTask = _quests[questIndex].QuestInfo.PostStateMachineEventAsync(string.Format("quest_{0}_win", taskId));
			return Task.WhenAll(new[] { characterTask, questInfoTask });
		}
	}
}
