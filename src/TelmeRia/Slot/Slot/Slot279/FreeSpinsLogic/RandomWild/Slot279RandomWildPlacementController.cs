/*
 * Animates one source icon turning its targets into wilds. The source plays its transition, then a
 * particle flies to every target at once, and only after all of them have landed is each target's
 * icon set and its transition started. With an empty target list only the source animation runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic.RandomWild;

public class Slot279RandomWildPlacementController
{
    private readonly Slot279ParticlesController _particlesController;
    private readonly IReelEngine _reelEngine;

    public Slot279RandomWildPlacementController(Slot279ParticlesController particlesController, IReelEngine reelEngine)
    {
        _particlesController = particlesController;
        _reelEngine = reelEngine;
    }

    public async Task PlaceAsync(IconIndex sourcePosition, IList<IconIndex> wildIndexes, CancellationToken token)
    {
        await _reelEngine.StartForceStoppedAnimationSafeAsync(sourcePosition, "transition").WithCancellation(token);
        await Task.WhenAll(wildIndexes.Select(i => _particlesController.MoveAsync(sourcePosition, i, token)));
        var list = new List<Task>();
        foreach (var iconIndex in wildIndexes)
        {
            _reelEngine.SetIconId(iconIndex);
            list.Add(_reelEngine.StartForceStoppedAnimationSafeAsync(iconIndex, "transition"));
        }
        // The token is applied to the waits, not passed to the target animations themselves.
        await Task.WhenAll(list).WithCancellation(token);
    }
}
