/*
 * Plays per-reel prize animations. Initialize collects the nodes that match
 * "prize_animations_{0}". ShowAnimationAsync posts the prize state to the node for a reel, waits
 * for it, and then posts "default". For the "freespins" state it first writes the given value into
 * that node's "freespins_count" text.
 */
namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Monosyne.Components;
    using Monosyne.Scene.V3;
    using Monosyne.Ext;

    using Shared;

    internal class Slot197PrizeAnimationController
    {
        private const string AnimationsPatternId = "prize_animations_{0}";
        private const string FreeSpinsCountId = "freespins_count";

        private readonly GameComponent _scene;
        private readonly CancellationTokenSource _cts;
        /// <summary>
        /// Holds five null slots until Initialize replaces it with whatever the pattern search
        /// finds, so a reel index must fall inside that found count.
        /// </summary>
        private IList<ControlNode> _animObjects = new ControlNode[5];

        public Slot197PrizeAnimationController(GameComponent scene, CancellationTokenSource cts)
        {
            _scene = scene;
            _cts = cts;
        }

        public void Initialize()
        {
            _animObjects = _scene.FindAllByPattern<ControlNode>(AnimationsPatternId).ToArray();
        }

        public async Task ShowAnimationAsync(int reel, string state, string value)
        {
            if (state == "freespins")
            {
                _animObjects[reel].FindById<BitmapTextNode>(FreeSpinsCountId).TextRenderer.Text =
                    value;
            }

            // The free-spins count text is already set before this check, so cancellation skips
            // only the animation.
            if (_cts.IsCancellationRequested)
            {
                return;
            }

            // The "default" event is posted only after the state animation's task completes.
            await _animObjects[reel].PostStateMachineEventAsync(state);
            _animObjects[reel].PostStateMachineEvent("default");
        }
    }
}
