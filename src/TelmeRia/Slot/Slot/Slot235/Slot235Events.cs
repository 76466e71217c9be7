/*
 * Message classes nested under one holder. Four carry no data and act as signals by their type
 * alone, while LevelCompleted and NewLevelAchieved each carry a level number fixed at
 * construction.
 */
namespace TelmeRia.Slot.Slot.Slot235
{
    public class Slot235Events
    {
        public class NewAdventureStarted
        {
        }

        public class WinDoubled
        {
        }

        public class DragonSpinStarted
        {
        }

        public class DragonSpinEnded
        {
        }

        public class LevelCompleted
        {
            public readonly int Level;

            public LevelCompleted(int level)
            {
                Level = level;
            }
        }

        public class NewLevelAchieved
        {
            public readonly int Level;

            public NewLevelAchieved(int level)
            {
                Level = level;
            }
        }
    }
}
