/*
 * Plays the multiplier icon reveal. Each multiplier icon in the response is paired by position
 * with a won multiplier feature, and the icons animate one at a time. For each icon, the swap to
 * its multiplier graphic, the anticipation animation and the landing sound start together. The
 * step ends when the anticipation animation reports completion. Initialize must run before Run,
 * since it resolves the icon id, the sound and the drawable component index.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using System.Linq;
using System.Threading.Tasks;
using ReelEngine = TelmeRia.Core.ReelEngine;

namespace TelmeRia.Slot.Slot.Slot249
{
    public class Slot249MultiplierIconAnimationComponent : SlotComponent, IRunnerComponent
    {
        private readonly ILandingIconsConfig _landingIconsConfig;
        private ReelEngine _reelEngine;
        private ActionLauncher _actionLauncher;
        private ISoundPlayerWrapper _winMultiplierSound;
        private int _multiplierIconId;
        private Index _drawableIndex;

        public Slot249MultiplierIconAnimationComponent(ILandingIconsConfig landingIconsConfig)
        {
            _landingIconsConfig = landingIconsConfig;
        }

        public override void Initialize()
        {
            base.Initialize();

            _reelEngine = this.MachineEnvironment.ReelEngine;
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse,
                MachineEnvironment.CancellationTokenSource);

            // Only the first configured multiplier icon id is used. It is the base that multiplier
            // values are added to in SubstituteIcons.
            _multiplierIconId = _landingIconsConfig.LandingIcons[LandingIconType.MultiplierIcons].First();
            // The sound node id is built from that icon id, so the scene needs a matching
            // icon_landing_ node.
            _winMultiplierSound = MachineEnvironment.SlotScene.FindById<Monosyne.Components.GameComponent>($"icon_landing_{_multiplierIconId}_sound").GetSound().ToSoundWrapper();
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            awaiter.AddRef();

            var multiplierIconList = CurrentResponse.FindIcons(_multiplierIconId);
            var multiplierFeatureList = CurrentResponse.GetMultiplierFeature().Where(i => i.Won).ToList();

            // The i-th icon found takes the i-th won multiplier feature, so the pairing depends on
            // both lists being in the same order. The loop count comes from the icons.
            for (int i = 0; i < multiplierIconList.Count; i++)
            {
                var multiplierIconIndex = multiplierIconList[i];
                int multiplier = multiplierFeatureList[i].MultiplierValue;
                await AnimateMultiplierIconAsync(multiplierIconIndex, multiplier);
            }

            awaiter.Release();
        }
        
        /// <summary>
        /// Swaps the stopped icon for the graphic with id base plus multiplier; for example, base
        /// id 20 with multiplier 3 gives 23. Substitute marker entities are cleared after the swap,
        /// and the stopped entity's drawable index is set to the new id as well.
        /// </summary>
        private void SubstituteIcons(IconIndex iconIndex, int substituteMultiplier)
        {
            var iconEntity = _reelEngine.GetStopedEntity(iconIndex.Reel, iconIndex.Line);
            var multiplierId = _multiplierIconId + substituteMultiplier;
            _reelEngine.SubstituteEntity(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, multiplierId, true);

            _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);

            iconEntity.Set(_drawableIndex, multiplierId);
        }

        private Task AnimateMultiplierIconAsync(IconIndex iconIndex, int substituteMultiplier)
        {
            var waitAction = new WaitAction();
            // Fetched before any action runs, so the anticipation animation targets the entity
            // that was stopped on the reel.
            var iconEntity = _reelEngine.GetStopedEntity(iconIndex.Reel, iconIndex.Line);

            var anticipationAction = new FuncIntervalAction(() =>
            {
                _reelEngine.StartAnimation(iconEntity, "anticipation", () =>
                {
                    // Skipping the wait action lets the series finish, so the returned task
                    // completes when the anticipation animation ends rather than after a fixed
                    // delay.
                    waitAction.Skip = true;
                });
            }, true);

            var substituteAction = new FuncIntervalAction(() =>
            {
                SubstituteIcons(iconIndex, substituteMultiplier);
            }, true);

            var soundAction = new FuncIntervalAction (() => { _winMultiplierSound.Player.Play(); }, true);
            return _actionLauncher.StartActionAsync(
                new SeriesAction(new ParallelInterval(substituteAction, anticipationAction, soundAction), waitAction));
        }

        public override void Dispose()
        {
            // Null-conditional, so Dispose works even when Initialize never created the launcher.
            _actionLauncher?.Dispose();
            base.Dispose();
        }
    }
}
