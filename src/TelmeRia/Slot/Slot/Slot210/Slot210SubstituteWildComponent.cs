/*
 * Runs a random-wild step in the slot's runner flow. Run finds icons matching
 * Slot210Constants.IconsToWild and skips bonus, scatter and free-spin rounds. Otherwise it holds
 * the awaiter and draws icon 2 over the found positions in an overlay node. It then posts the
 * "random" state, plays the appear sound and waits a 700-unit interval on an action launcher
 * driven by the game's frame pulse. Finally it writes draw index 2 into the real reel entities,
 * clears the overlay and releases the awaiter.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using Monosyne.Components;
using Monosyne.Entities;
using Slots.Common.Utils;
using ReelsEngine.ReelsSceneObjects;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using Monosyne.Scene.V3;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210SubstituteWildComponent
        : SlotComponent,
          IRunnerComponent
    {
        private const int WildRandomStateTime = 700;
        private const string WildRandomStateName = "random";
        private const string WildAppearSound = "wild_random_appear_sound";

        private readonly IIconsFinder _wildFinder;
        private readonly ISlot210Helper _helper;
        private readonly string _iconsHolderName;

        private ActionLauncher _actionLauncher;
        private IconsNode _iconsScene;

        private Index _drawIndex;

        /// <summary>
        /// True for bonus or scatter responses and whenever free spins are counted in the current
        /// or previous response; with a null previous response, the lifted comparison yields false
        /// instead of throwing.
        /// </summary>
        protected bool IsNoWin => CurrentResponse.IsBonus ||
                                  CurrentResponse.IsScatter ||
                                  CurrentResponse.CurrentFreeSpins > 0 ||
                                  PreviousResponse?.CurrentFreeSpins > 0;

        public Slot210SubstituteWildComponent(IIconsFinder wildFinder, 
            ISlot210Helper helper, string iconsHolderName)
        {
            _wildFinder = wildFinder;
            _helper = helper;
            _iconsHolderName = iconsHolderName;
        }

        public override void Initialize()
        {
            base.Initialize();

            _wildFinder.Initialize(MachineEnvironment);

            _iconsScene = new IconsNode(MachineEnvironment.Game);

            _iconsScene.DrawOrder = 2;

            var reelsGroup = MachineEnvironment.SlotScene.FindById(_iconsHolderName);

            reelsGroup.AddChild(_iconsScene);

            _actionLauncher = new ActionLauncher(MachineEnvironment.SlotScene.Game.FramePulse);

            _drawIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // The finder is queried before the skip check, so it runs on every pass even when
            // nothing is animated.
            IList<IconIndex> icons = _wildFinder.FindIcons(Slot210Constants.IconsToWild);

            if (IsNoWin || icons.Count == 0)
            {
                return;
            }

            // The awaiter is held only on the animated path and is released after the overlay is
            // cleared, so the runner waits through the whole interval.
            awaiter.AddRef();

            // Icon 2's event state is first reset with an empty name, then set to "random" once
            // the overlay entries exist.
            _helper.PostIconEvent(2, string.Empty);

            _iconsScene.DrawableIcons.AddRange(icons
                .Select(i => _helper.GetIconInfo(i.Reel, i.Line, 2)));

            _helper.PostIconEvent(2, WildRandomStateName);

            _helper.PlaySound(WildAppearSound);

            await _actionLauncher.StartActionAsync(new EmptyIntervalAction(WildRandomStateTime));

            // Reel entities get draw index 2 before the overlay is cleared, so those positions
            // already show the new drawable when the overlay disappears.
            SetRandomWildsToRealWilds(icons);

            _iconsScene.DrawableIcons.Clear();

            awaiter.Release();
        }

        /// <summary>
        /// Writes draw index 2 into the force-stopped entity at each found reel and line position.
        /// </summary>
        private void SetRandomWildsToRealWilds(IEnumerable<IconIndex> icons)
        {
            foreach (IconIndex iconIndex in icons)
            {
                MachineEnvironment.ReelEngine
                    .GetForceStopedEntity(iconIndex.Reel, iconIndex.Line)
                    .Set(_drawIndex, 2);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // The null-conditional call covers a Dispose that runs without Initialize having
            // created the launcher.
            _actionLauncher?.Dispose();
        }
    }
}
