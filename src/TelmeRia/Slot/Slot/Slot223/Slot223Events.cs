/*
 * Defines the QuestChanged message, which carries just the index of the quest that changed.
 */
namespace TelmeRia.Slot.Slot.Slot223
{
    public class Slot223Events
    {
        public class QuestChanged
        {
            public readonly int QuestIndex;

            public QuestChanged(int questIndex)
            {
                QuestIndex = questIndex;
            }
        }
    }
}
