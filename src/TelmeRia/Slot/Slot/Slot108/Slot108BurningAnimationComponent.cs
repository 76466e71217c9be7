/*
 * Starts the animation of each wild icon on a reel as soon as that reel stops. Load keeps the
 * game, Initialize takes its engine and subscribes to ReelStoped, and Unsubscribe detaches the
 * handler. Initialize must therefore run after Load.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Entities;

namespace TelmeRia.Slot.Slot.Slot108
{
    internal class Slot108BurningAnimationComponent : SlotComponent
    {
        readonly IList<int> _wildIcons;

        BaseReelsGame _reelsGame;
        ReelEngine _reelEngine;

        public Slot108BurningAnimationComponent(IList<int> wildIcons)
        {
            _wildIcons = wildIcons;
        }

        public override void Load(LoadContext context)
        {
            _reelsGame = context.ReelsGame;
        }

        public override void Unload(LoadContext context)
        {
            _reelsGame = null;
            _reelEngine = null;
            base.Unload(context);
        }

        public override void Initialize()
        {
            _reelEngine = _reelsGame.ReelEngine;
            _reelEngine.ReelStoped += OnReelStopped;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            if (_reelEngine != null)
            {
                _reelEngine.ReelStoped -= OnReelStopped;
            }
        }

        private void OnReelStopped(int stoppedReelIndex)
        {
            // The row index of the current response's view reel is also the row of the
            // force-stopped entity that gets animated.
            var views = CurrentResponse.ViewReels[stoppedReelIndex];
            for (var i = 0; i < views.Count; ++i)
            {
                if (_wildIcons.Contains(views[i]))
                {
                    var entity = _reelEngine.GetForceStopedEntity(stoppedReelIndex, i);
                    // An empty animation name and a null third argument are passed for every wild.
                    _reelsGame.ReelEngine.StartAnimation(entity, string.Empty, null);
                }
            }
        }
    }
}
