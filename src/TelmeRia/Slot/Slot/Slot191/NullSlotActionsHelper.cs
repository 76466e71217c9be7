/*
 * Implements the actions helper with no behaviour: initialization and deinitialization do nothing,
 * and both reel-moving hooks return an already completed task, so callers that await them continue
 * at once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot124;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot191
{
    public class NullSlotActionsHelper : ISlotActionsHelper
    {
        public void Initialize(GameComponent gameScene, GameComponent soundScene)
        {
        }

        public void Deinitialize()
        {
        }

        public Task ExecuteActionsBeforeReelsMovingAsync(IEnumerable<int> reels)
        {
            return Task.CompletedTask;
        }

        public Task ExecuteActionsAfterReelsMovingAsync(IEnumerable<int> reels)
        {
            return Task.CompletedTask;
        }
    }
}
