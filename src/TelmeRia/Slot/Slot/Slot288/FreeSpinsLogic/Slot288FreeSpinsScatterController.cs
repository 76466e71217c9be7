/*
 * Plays the free spins scatter animation on every scatter cell of the current spin together with
 * one sound. When all of these finish, it changes the icon ids at those cells on the reel engine,
 * building each new entry from the cell position and the scatter id from the constructor.
 * Positions come from the scatter win lines via Slot288ScatterPositionProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic
{
    public class Slot288FreeSpinsScatterController
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot288IconAnimationController _iconAnimationController;
        private readonly Slot288ScatterPositionProvider _scatterPositionProvider;
        private readonly IReelEngine _reelEngine;
        private Lazy<SoundPlayerNode> _iconSound;
        private readonly int _scatterId;

        public Slot288FreeSpinsScatterController(IResponseProvider<SpinResponse> responseProvider,
            Slot288IconAnimationController iconAnimationController,
            Slot288ScatterPositionProvider scatterPositionProvider,
            ISlotSceneProvider sceneProvider,
            IReelEngine reelEngine,
            int scatterId)
        {
            _responseProvider = responseProvider;
            _iconAnimationController = iconAnimationController;
            _scatterPositionProvider = scatterPositionProvider;
            _reelEngine = reelEngine;
            _scatterId = scatterId;
            // The sound node is looked up the first time ScatterAnimationProcessAsync runs.
            _iconSound = new Lazy<SoundPlayerNode>(() => UtilsV3.GetSound(sceneProvider.SoundScene.FindById<ControlNode>("icon_56")));
        }

        public async Task ScatterAnimationProcessAsync(CancellationToken token)
        {
            // The positions are materialized because they are enumerated twice, once for the
            // animations and once for SetIconsId, and both must see the same cells.
            var iconPositions = _scatterPositionProvider.GetScatterPositions().ToList();
            // Select is lazy, so the animations only start when Task.WhenAll enumerates them, just
            // after the sound starts playing.
            IEnumerable<Task> tasks = iconPositions.Select(i => _iconAnimationController.PlayAsync(_responseProvider.Current.ViewReels.GetIndex(i), "anim", token));
            _iconSound.Value.Play();
            await Task.WhenAll(tasks);
            // This runs only after every animation has completed. With no scatter positions, the
            // sound still plays and an empty sequence is passed. Current is read during this
            // enumeration, not at the start of the method.
            _reelEngine.SetIconsId(iconPositions.Select(iconPos => _responseProvider.Current.ViewReels.GetReplacedIconIndex(iconPos, _scatterId)));
        }
    }
}
