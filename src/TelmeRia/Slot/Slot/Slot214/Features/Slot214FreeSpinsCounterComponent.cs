/*
 * Keeps both side spin counters showing the same free-spin count from Start and UpdateCount
 * messages, and plays an increase sound when the count grows during free spins. As a runner in
 * mode 0, it checks each row of reel 4 for icon 19. For every hit it sends ScatterLanded and
 * starts that row's scatter animation. It then substitutes icon 20 into reel engine index 2, with
 * configured delays between the steps. Finally it clears substitutions and animations and releases
 * the awaiter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot214.Switcher;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    internal class Slot214FreeSpinsCounterComponent : ListenerSlotComponent,
        IListener<Start>, IListener<UpdateCount>, IRunnerComponent
    {
        /// <summary>
        /// Reel checked by Run and used for every substitution.
        /// </summary>
        private const int ScatterReelId = 4;
        private readonly string _freeSpinsCounterId;
        private readonly Slot214Config _slotConfig;

        private List<AbstractNode> _scatters;

        private AbstractNode _increasedSound;
        private AbstractTextRendererNode _sherlockSpinsCounter;
        private AbstractTextRendererNode _ireneSpinsCounter;

        public Slot214FreeSpinsCounterComponent(string freeSpinsCounterId, Slot214Config slotConfig)
        {
            _freeSpinsCounterId = freeSpinsCounterId;
            _slotConfig = slotConfig;
        }

        public override void Initialize()
        {
            base.Initialize();
            var scene = MachineEnvironment.SlotScene;
            _sherlockSpinsCounter = scene
                .FindById(Slot214Constants.SherlockSpinsSceneId)
                .FindById<AbstractTextRendererNode>(_freeSpinsCounterId);

            var ireneSpins = scene.FindById(Slot214Constants.IreneSpinsSceneId);
            _ireneSpinsCounter = ireneSpins.FindById<AbstractTextRendererNode>(_freeSpinsCounterId);
            // Scatter nodes are indexed by line in Run, so there must be one for each row from 0
            // to 2.
            _scatters = ireneSpins.FindAllByPattern<AbstractNode>("scatter_{0}");
            _increasedSound = scene.FindById<AbstractNode>("increasing_sound");
        }

        public void Handle(Start message)
        {
            UpdateCounters(message.CurrentFreeSpins);
        }

        public void Handle(UpdateCount message)
        {
            UpdateCounters(message.CurrentFreeSpins);
            // Sound plays only when a previous response exists, it already had free spins, and the
            // current count is larger: 3 then 5 plays, 0 then 5 does not.
            if (PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 &&
                CurrentResponse.FreeSpins.Count > PreviousResponse.FreeSpins.Count)
            {
                _increasedSound.PostStateMachineEvent("play");
            }
        }

        private void UpdateCounters(int value)
        {
            _sherlockSpinsCounter.TextRenderer.Text = value.ToString();
            _ireneSpinsCounter.TextRenderer.Text = value.ToString();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // Only mode 0 runs; other modes return before AddRef, so the awaiter is never held.
            if (CurrentResponse.freeSpinModeId != 0)
            {
                return;
            }

            awaiter.AddRef();
            // Rows are scanned in order with a fixed count of 3, and each match runs its whole
            // delay sequence before the next row is checked.
            for (var line = 0; line < 3; ++line)
            {
                if (CurrentResponse.ViewReels[ScatterReelId][line] == 19)
                {
                    MachineEnvironment.EventAggregator.SendMessage<Slot214Events.ScatterLanded>();
                    await Wait(_slotConfig.AfterPopupDelay);
                    _scatters[line].PostStateMachineEvent("start");
                    await Wait(_slotConfig.BeforeIconReplaceDelay);
                    // Substitution follows BeforeIconReplaceDelay, so the scatter animation has
                    // started before the icon changes.
                    SubstituteIcon(new ReplaceableIcon(ScatterReelId, line, 20, 5));
                    await Wait(_slotConfig.AdditionalAnimationsDelay);
                }
            }

            RemoveSubstitutedIcons();
            awaiter.Release();
        }

        private void SubstituteIcon(ReplaceableIcon substitutedIcon)
        {
            // Works on reel engine index 2, and the cast requires MachineEnvironment to be a
            // MultiEngineMachineEnvironment.
            var reelEngine = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[2];
            var entity = reelEngine.GetStopedEntity(substitutedIcon.ReelId, substitutedIcon.LineId);
            var iconIndex = reelEngine.GetStopedIconIndex(substitutedIcon.ReelId, substitutedIcon.LineId);
            reelEngine.SubstituteEntity(
                substitutedIcon.ReelId, substitutedIcon.LineId, iconIndex,
                substitutedIcon.IconId, false, "");
            // After SubstituteEntity, the stopped entity's drawable component is also set to the
            // new icon id, so it is drawn as that icon.
            var drawableIconIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            entity.Set(drawableIconIndex, substitutedIcon.IconId);
        }

        private void RemoveSubstitutedIcons()
        {
            var reelEngine = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[2];
            reelEngine.StopAllAnimations();
            // Removes the entities that match SubstituteSystem.SubstituteMarker once all rows are
            // handled.
            reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }

        private Task Wait(int delay)
        {
            // Delays are counted on the slot scene's frame pulse.
            return GameTimer.Wait(delay, MachineEnvironment.SlotScene.GetFramePulse());
        }
    }
}
