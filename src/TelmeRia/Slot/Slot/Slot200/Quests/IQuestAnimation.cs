/*
 * Updates quest visuals by quest index, awaitably shows a quest task win, and highlights a reel;
 * the quest prize is a long while the main prize is a double.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot200.Quests {
    public interface IQuestAnimation {
        void SetQuestPrize(int questIndex, long prize);
        void SetQuest(int questIndex, int newQuestId);
        void SetMainPrize(int questIndex, double prize);
        void HighlightReel(int reelIndex);
        Task ShowQuestWinAsync(int questIndex, int taskId);
    }
}
