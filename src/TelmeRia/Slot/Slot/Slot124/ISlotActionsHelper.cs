/*
 * Runs asynchronous actions before and after reel movement for the given reel indexes, using the
 * game scene and sound scene passed to Initialize.
 */
using Monosyne.Components;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot124
{
    public interface ISlotActionsHelper
    {
        void Initialize(GameComponent gameScene, GameComponent soundScene);
        void Deinitialize();
        Task ExecuteActionsBeforeReelsMovingAsync(IEnumerable<int> reels);
        Task ExecuteActionsAfterReelsMovingAsync(IEnumerable<int> reels);
    }
}
