/*
 * Keeps the companion's current level and forwards each animation request to a lazily built UI
 * control, passing that level along. SetLevel and SetProgress change the level without animating.
 * SetProgressAsync plays an upgrade only when the incoming level differs, then returns to idle.
 * Because the UI control is created on first access, the scene must contain the companion node
 * before any animation method runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot278.Progress.Data;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot278.Companion
{
    public class Slot278CompanionController : TelmeRia.Shared.Slot.Components.ProgressAccumulator.IProgress<Slot278GlobalProgressData>, ISlot278CompanionController
    {
        private readonly IFramePulse _framePulse;
        
        private readonly Lazy<Slot278CompanionUiControl> _companion;
        private int _currentLevel;

        public Slot278CompanionController(ISlotSceneProvider sceneProvider, IFramePulse framePulse)
        {
            _framePulse = framePulse;
            _companion = new Lazy<Slot278CompanionUiControl>(() =>
                new Slot278CompanionUiControl(
                    sceneProvider.SlotScene.FindById<ControlNode>("companion_anim")));
        }

        public void SetLevel(int level)
        {
            _currentLevel = level;
        }

        public void Idle()
        {
            _companion.Value.Idle(_currentLevel);
        }

        public Task ReactToProgressAsync(CancellationToken token)
        {
            return _companion.Value.ReactToProgressAsync(_currentLevel, token);
        }

        public Task ReactToReelsAsync(CancellationToken token)
        {
            return _companion.Value.ReactToReelsAsync(_currentLevel, token);
        }

        /// <summary>
        /// The level is stored before the wait, so a cancelled wait still leaves the new level
        /// recorded.
        /// </summary>
        public async Task UpgradeToLevelAsync(int newLevel, CancellationToken token)
        {
            SetLevel(newLevel);
            await GameTimer.Wait(100, _framePulse, token);
            await _companion.Value.UpgradeToLevelAsync(_currentLevel, token);
        }
        
        public void SetProgress(Slot278GlobalProgressData data)
        {
            SetLevel(data.CurrentLevel);
        }

        public async Task SetProgressAsync(Slot278GlobalProgressData data, CancellationToken token)
        {
            // Equal levels skip both the upgrade and the idle call; e.g. moving from level 1 to 2
            // plays the level-2 upgrade, then idles at level 2.
            if (_currentLevel == data.CurrentLevel) return;
            await UpgradeToLevelAsync(data.CurrentLevel, token);
            Idle();
        }
    }
}
