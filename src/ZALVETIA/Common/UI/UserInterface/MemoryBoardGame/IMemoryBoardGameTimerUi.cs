/*
 * Single-method contract that takes a TimeSpan; the progress panel contract extends it.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    public interface IMemoryBoardGameTimerUi
    {
        void UpdateTime(TimeSpan time);
    }
}
