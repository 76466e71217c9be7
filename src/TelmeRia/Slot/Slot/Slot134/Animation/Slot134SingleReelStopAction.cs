using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;

namespace TelmeRia.Slot.Slot.Slot134.Animation
{
    /// <summary>
    /// One reel's stop for this machine: the common stop, delay, anticipator and acceleration;
    /// BaseSlot134SlotStopAction puts accelerated reels back to spin speed when a win is lost.
    /// </summary>
    internal class Slot134SingleReelStopAction : SingleReelStopAction
    {
        public Slot134SingleReelStopAction(
            ReelEngine engine,
            int reelId,
            IList<int> iconsOnReel,
            int stopDelay,
            bool showAnticipation,
            IAnticipationConfig config,
            bool accelerateReel,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivator)
            : base(engine, reelId, iconsOnReel, stopDelay, showAnticipation, config, accelerateReel, sounds, anticipatorActivator)
        {
        }
    }
}
