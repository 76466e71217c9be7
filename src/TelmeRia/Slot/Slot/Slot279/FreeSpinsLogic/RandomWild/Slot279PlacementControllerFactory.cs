/*
 * Builds a new per-reel placement controller on each Create call, and every one shares the same
 * particles controller and reel engine that were given to the factory.
 */
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic.RandomWild;

public class Slot279PlacementControllerFactory
{
    private readonly Slot279ParticlesController _particlesController;
    private readonly IReelEngine _reelEngine;

    public Slot279PlacementControllerFactory(Slot279ParticlesController particlesController, IReelEngine reelEngine)
    {
        _particlesController = particlesController;
        _reelEngine = reelEngine;
    }

    public Slot279RandomWildPlacementController Create()
    {
        return new Slot279RandomWildPlacementController(_particlesController, _reelEngine);
    }
}
