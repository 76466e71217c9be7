/*
 * A disposable control exposing a scene node and taking loading progress as a float.
 */
using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.Slot
{
    public interface ISlotPreloaderControl : IDisposable
    {
        AbstractNode Node { get; }

        void UpdateLoadingStatus(float progress);
    }
}
