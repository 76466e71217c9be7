using System;
using Monosyne.Actions;

namespace TelmeRia.Slot.Actions.Sounds
{
    /// <summary>
    /// The sound actions: each does its work on the sound when it begins and ends at once.
    /// </summary>
    public abstract class BaseSoundAction : FuncIntervalAction
    {
        protected BaseSoundAction(Action action)
            : base(action)
        {
        }
    }
}
