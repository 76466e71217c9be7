/*
 * Maps a companion level to its set of state names and posts the matching event to one scene node.
 * Idle posts without waiting; the three async methods post the event and wrap the returned task
 * with the token via WithCancellation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot278.Companion
{
    public class Slot278CompanionUiControl
    {
        private readonly ControlNode _companionNode;

        /// <summary>
        /// Levels 0 to 3 are the only keys, so any other level throws KeyNotFoundException on
        /// lookup. Level 0 uses a dedicated provider, and levels 1 to 3 use indexes 10, 20 and 30;
        /// e.g. level 2 idles with "idle_gift_at_20".
        /// </summary>
        private readonly IDictionary<int, ISlot278CompanionStateNameProvider> _levelStates =
            new Dictionary<int, ISlot278CompanionStateNameProvider>
            {
                {0, new Slot278CompanionZeroLevelStateNameProvider()},
                {1, new Slot278CompanionStateNameProvider(10)},
                {2, new Slot278CompanionStateNameProvider(20)},
                {3, new Slot278CompanionStateNameProvider(30)},
            };

        public Slot278CompanionUiControl(ControlNode companionNode)
        {
            _companionNode = companionNode;
        }

        public void Idle(int level)
        {
            _companionNode.PostStateMachineEvent(_levelStates[level].Idle);
        }

        public Task UpgradeToLevelAsync(int level, CancellationToken token)
        {
            return _companionNode.PostStateMachineEventAsync(_levelStates[level].ReactToUpgrade, token)
                .WithCancellation(token);
        }

        public Task ReactToProgressAsync(int level, CancellationToken token)
        {
            return _companionNode.PostStateMachineEventAsync(_levelStates[level].ReactToProgress, token)
                .WithCancellation(token);
        }

        public Task ReactToReelsAsync(int level, CancellationToken token)
        {
            return _companionNode.PostStateMachineEventAsync(_levelStates[level].ReactToReels, token)
                .WithCancellation(token);
        }
    }
}
