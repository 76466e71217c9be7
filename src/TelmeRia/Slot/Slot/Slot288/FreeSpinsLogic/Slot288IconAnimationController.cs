/*
 * Plays a named animation on the stopped reel entity at one reel and line. The multiplier and
 * scatter controllers use it with "highlight" and "anim".
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using Monosyne.Entities;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic
{
    public class Slot288IconAnimationController
    {
        private readonly IReelEngine _reelEngine;

        public Slot288IconAnimationController(IReelEngine reelEngine)
        {
            _reelEngine = reelEngine;
        }

        public Task PlayAsync(IconIndex iconIndex, string animationName, CancellationToken token)
        {
            Entity entity = _reelEngine.GetStopedEntity(iconIndex.Reel, iconIndex.Line);

            return _reelEngine.StartAnimationAsync(entity, animationName, token);
        }
    }
}
