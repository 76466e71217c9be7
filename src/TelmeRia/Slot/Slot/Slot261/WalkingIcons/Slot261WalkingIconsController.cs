/*
 * Creates, moves and removes walking wild icons through the shared movement controller.
 * CreateIconsAsync creates one wild icon control per position from the data provider, waits for
 * all of them, and only then registers each with the movement controller at its position.
 * MoveIconsAsync pairs existing positions with the newly provided positions by index, starts all
 * moves together, plays the move sound once and waits for the moves to finish. RemoveIcons clears
 * every icon the movement controller holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.WalkingIcons;
using TelmeRia.Slot.Scene;
using Monosyne;
using ReelsEngine.V2ToV3Migration;
using XLog;

namespace TelmeRia.Slot.Slot.Slot261.WalkingIcons
{
    public class Slot261WalkingIconsController : IWalkingIconsController
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot261WalkingIconsController));
        private readonly IIconMovementController _movementController;
        private readonly IWalkingIconsDataProvider _iconsDataProvider;
        private readonly SlotUiControlFactory _controlFactory;
        private readonly Lazy<ISoundPlayerWrapper> _moveSound;
        
        public Slot261WalkingIconsController(IIconMovementController movementController,
            IWalkingIconsDataProvider iconsDataProvider,
            ISlotSceneProvider sceneProvider,
            SlotUiControlFactory controlFactory)
        {
            _movementController = movementController;
            _iconsDataProvider = iconsDataProvider;
            _controlFactory = controlFactory;
            _moveSound = new Lazy<ISoundPlayerWrapper>(() => SoundPlayerWrapperBuilder.ToSoundWrapper(sceneProvider.SoundScene.FindById("move_wild_sound")));
        }

        public async Task CreateIconsAsync(System.Threading.CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // The dictionary is keyed by position, so duplicate positions in the data make
            // ToDictionary throw, and nothing is registered.
            var iconTasks = _iconsDataProvider.GetData().ToDictionary(i => i.AsPoint(), i =>
                _controlFactory.CreateAndInitializeAsync<Slot261WildIconUiControl>(token));

            await Task.WhenAll(iconTasks.Values);
            
            // Result is read only after WhenAll, so it does not block, and registration happens
            // only if every creation succeeded.
            foreach (var iconTask in iconTasks)
                _movementController.AddIcon(iconTask.Value.Result, iconTask.Key);
        }

        public async Task MoveIconsAsync(System.Threading.CancellationToken token)
        {
            Log.Info("Icon Movement Started");
            var newIconIndexes = _iconsDataProvider.GetData();
            var oldIconPosition = _movementController.ExistingPositions;
            var moveTasks = new List<Task>();
            // A count mismatch is only logged; the loop walks only the indexes both lists hold.
            if (newIconIndexes.Count != oldIconPosition.Count )
            {
                Log.Warn($"walking icons new count not equal to exist. exist:{oldIconPosition.Count}, new:{newIconIndexes.Count}");
            }
            // Pairing follows list order, so old position i moves to new index i; with 3 existing
            // icons and 2 new indexes, the third existing icon stays where it is.
            for (var i = 0; i < Math.Min(newIconIndexes.Count, oldIconPosition.Count); i++)
            {
                Log.Info($"Move icon from {oldIconPosition[i]} to {newIconIndexes[i].AsPoint()}");
                moveTasks.Add(_movementController.MoveAsync(oldIconPosition[i], newIconIndexes[i].AsPoint(), token));
            }
            // The sound plays even when no move was started.
            _moveSound.Value.Play();
            await Task.WhenAll(moveTasks);
            Log.Info("Icon Movement Ended");
        }

        public void RemoveIcons()
        {
            _movementController.RemoveIcons();
        } 
    }
}
