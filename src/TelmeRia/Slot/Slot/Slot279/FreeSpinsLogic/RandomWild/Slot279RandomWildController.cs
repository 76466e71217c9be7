/*
 * Starts the random-wild reveal for a spin. It reads the dynamic icon cells from the current
 * response, plays the transition sound and hands the cells to the placement controller, returning
 * that controller's task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot236.RandomWild;
using Monosyne.Scene.V3;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic.RandomWild;

public class Slot279RandomWildController
{
    private readonly ISlot236RandomWildPlacementController _placementController;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly Lazy<SoundPlayerNode> _sound;

    public Slot279RandomWildController(ISlot236RandomWildPlacementController placementController, 
        IResponseProvider<SpinResponse> responseProvider, 
        ISlotSceneProvider sceneProvider)
    {
        _placementController = placementController;
        _responseProvider = responseProvider;
        // The sound node is looked up in the sound scene on first play rather than at
        // construction.
        _sound = new Lazy<SoundPlayerNode>(() =>
            sceneProvider.SoundScene.FindById<ControlNode>("icon_transition_15_sound").GetSound());
    }

    public Task PlaceWildsAsync(CancellationToken token)
    {
        var icons = _responseProvider.Current.GetDynamicIconIndexes();
        // With no dynamic icons, no sound is played and nothing is placed, and the returned task
        // is already complete.
        if (icons.Count == 0)
            return Task.CompletedTask;
        _sound.Value.Play();
        return _placementController.PlaceAsync(icons, token);
    }
}
