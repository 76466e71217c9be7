/*
 * Plays a multiplier sound control inside the "multiplier_panel_holder_1" scene node whenever any
 * wild reel's multiplier changes. It keeps the last seen multiplier for each wild reel id from the
 * progress config, starting at 0. TryUpdateMultipliers compares these with the data provider's
 * values and stores the new ones. Update replays the control only on a change and recreates it if
 * it is missing or disposed, while hide disposes the control and resets every stored multiplier to
 * 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
    public class Slot278WildMultiplierSoundController : ISlot278FreeSpinsWildMultiplierController
    {
        private readonly ISlot278WildMultiplierDataProvider _dataProvider;
        private readonly SlotUiControlFactory _controlFactory;

        private Slot278WildMultiplierSoundControl _control;
        private readonly IDictionary<int, int> _currentMultipliers;
        private readonly IList<int> _wildReelIds;

        /// <summary>
        /// The container lookup waits until first use, so the scene does not have to be loaded when
        /// this controller is constructed.
        /// </summary>
        private readonly Lazy<ControlNode> _container;

        public Slot278WildMultiplierSoundController(
            ISlotSceneProvider sceneProvider,
            ISlot278WildMultiplierDataProvider dataProvider,
            Slot278ProgressConfig config,
            SlotUiControlFactory controlFactory)
        {
            _dataProvider = dataProvider;
            _controlFactory = controlFactory;
            _container = new Lazy<ControlNode>(() => sceneProvider.SlotScene.FindById<ControlNode>("multiplier_panel_holder_1"));
            _wildReelIds = config.WildReelIds;
            // Each configured wild reel starts at multiplier 0, so any nonzero value from the
            // provider counts as a change.
            _currentMultipliers = config.WildReelIds.ToDictionary(i => i, i => 0);
        }

        public async Task ShowMultiplierAsync(CancellationToken token)
        {
            await CreateMultiplierAsync(token);
            // Because stored values start at 0 or were reset by hide, this update plays the new
            // control only if some reel already has a nonzero multiplier.
            await UpdateMultiplierAsync(token);
        }

        public async Task UpdateMultiplierAsync(CancellationToken token)
        {
            bool multiplierChanged = TryUpdateMultipliers();
            if (multiplierChanged == false)
            {
                return;
            }

            if (IsMultiplierSoundCreated() == false)
            {
                await CreateMultiplierAsync(token);
            }

            // Calling Stop before Play restarts the control instead of letting an earlier playback
            // continue.
            _control.Stop();
            _control.Play();
        }

        public void HideMultiplier()
        {
            // The stored multipliers are reset after removal, so the next nonzero multiplier
            // registers as a change and plays the sound again.
            _container.Value.RemoveChild(_control, ComponentRemoveMode.Dispose);
            ResetMultipliers();
        }

        public bool TryUpdateMultipliers()
        {
            var updated = false;
            foreach (var reelId in _wildReelIds)
            {
                var multiplier = _dataProvider.GetMultiplier(reelId);
                // Every reel is compared and stored even after a change is found, which keeps the
                // stored values complete. For example, stored values 0 and 2 against provider
                // values 0 and 3 return true and store 3 for the second reel.
                updated |= multiplier != _currentMultipliers[reelId];
                _currentMultipliers[reelId] = multiplier;
            }

            return updated;
        }

        private void ResetMultipliers()
        {
            foreach (var reelId in _wildReelIds)
            {
                _currentMultipliers[reelId] = 0;
            }
        }

        private async Task CreateMultiplierAsync(CancellationToken token)
        {
            _control = await _controlFactory.CreateAndInitializeAsync<Slot278WildMultiplierSoundControl>(token);
            Utils.ThrowCanceledIfNull(_control);
            _container.Value.AddChild(_control);
        }

        private bool IsMultiplierSoundCreated()
        {
            return _control != null && _control.IsDisposed == false;
        }
    }
}
