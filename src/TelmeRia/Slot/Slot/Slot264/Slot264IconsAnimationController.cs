/*
 * Builds the win animation for the sticky cash and jackpot icons in the current spin response. It
 * reads the sticky positions from the response and keeps one position per distinct cash or jackpot
 * icon id. Each kept position is mapped to the main or the second reel engine, where its "anim"
 * animation is started. A sound and a wait are added, and all of these run in parallel. The wait
 * makes the whole interval last at least the cash icon's animation time plus the respin retrigger
 * delay.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using static TelmeRia.Shared.Utils;
using TelmeRia.Slot.Scene;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot264
{
    internal class Slot264IconsAnimationController : IIconsAnimationController
    {
        private readonly IMultiReelEngine _multiReelEngines;
        private readonly Slot264Config _slotConfig;
        /// <summary>
        /// Resolved on first use, so the sound scene is searched only when a win animation is first
        /// built.
        /// </summary>
        private readonly Lazy<SoundPlayerNode> _iconWinSound;

        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot264IconsAnimationController(IResponseProvider<SpinResponse> responseProvider, Slot264Config slotConfig, IMultiReelEngine multiReelEngines, ISlotSceneProvider slotSceneProvider)
        {
            _multiReelEngines = multiReelEngines;
            _responseProvider = responseProvider;
            _slotConfig = slotConfig;
            _iconWinSound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("sticky_icon_win_sound").GetSound());
        }

        public AbstractIntervalAction GetWinAnimation()
        {
            var actions = new List<AbstractIntervalAction>();

            var mainCount = _slotConfig.Regular.ReelCount;
            var allMoonIconsIds = _slotConfig.Regular.CashIconsIds.Union(_slotConfig.JackpotIconsConfig.IconJackpotIds);
            var iconsIndexes = _responseProvider.Current.FromStickyIndexes();
            // Only the first sticky position of each icon id is animated, so other positions
            // holding the same id get no animation of their own.
            var usedMoon = iconsIndexes
                .Select(i => i.DrawableIndex)
                .Distinct()
                .Where(i => allMoonIconsIds.Contains(i))
                .ToArray();

            foreach (var iconId in usedMoon)
            {
                var iconInfo = iconsIndexes.First(i => i.DrawableIndex == iconId);
                // Reels below the regular reel count belong to engine 0. Later reels belong to
                // engine 1 with the index shifted back; with 5 regular reels, reel 7 becomes reel
                // 2 of engine 1.
                var main = iconInfo.Reel < mainCount;
                var reelEngineIndex = main ? 0 : 1;

                var reelEngine = _multiReelEngines.ReelEngines[reelEngineIndex];
                var reelIndex = main ? iconInfo.Reel : iconInfo.Reel - mainCount;
                var reel = reelEngine.GetStopedEntity(reelIndex, iconInfo.Line);

                actions.Add(new Monosyne.Actions.FuncIntervalAction(() => { reelEngine.StartAnimation(reel, "anim"); }, true));
            }

            // The wait length is taken from the "anim" action of the first cash icon id on the
            // first engine, not from the icons actually shown.
            var winIconDefinition = _multiReelEngines.ReelEngines.First().IconModel.Icon(_slotConfig.Regular.CashIconsIds.First());
            var animationDuration = winIconDefinition.GetActions()["anim"].DurationInMilliseconds;
            actions.Add(GetPlaySoundAnimation(_iconWinSound.Value));
            actions.Add(new EmptyIntervalAction(animationDuration + _slotConfig.Respins.RespinRetriggerDelay));

            return new ParallelInterval(actions);
        }
    }
}
