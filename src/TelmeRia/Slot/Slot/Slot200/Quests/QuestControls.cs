/*
 * Groups the four scene nodes of one quest panel, two text nodes and two plain nodes, set once in
 * the constructor and read-only afterwards.
 */
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot200.Quests {
	internal class QuestControls {
		public QuestControls(
			BitmapTextNode mainPrize, 
			AbstractNode questInfo, 
			BitmapTextNode questPrize, 
			AbstractNode character) {
			MainPrize = mainPrize;
			QuestInfo = questInfo;
			QuestPrize = questPrize;
			Character = character;
		}
		
		public BitmapTextNode MainPrize { get; }
		public AbstractNode QuestInfo { get; }
		public AbstractNode Character { get; }
		public BitmapTextNode QuestPrize { get; }
	}
}
