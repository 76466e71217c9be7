/*
 * Adds the level index and the progress within that level to the overall progress snapshot;
 * Slot278ProgressDataProvider computes both.
 */
namespace TelmeRia.Slot.Slot.Slot278.Progress.Data
{
    public class Slot278GlobalProgressData : Slot278ProgressData
    {
        public int CurrentLevel { get; }
        /// <summary>
        /// Value is the remainder within the level, and Size is the level size.
        /// </summary>
        public Slot278ProgressData CurrentLevelProgress { get; }
        
        public Slot278GlobalProgressData(int value, int size, bool isNew, int currentLevel, Slot278ProgressData currentLevelProgress) : base(value, size, isNew)
        {
            CurrentLevelProgress = currentLevelProgress;
            CurrentLevel = currentLevel;
        }
    }
}
