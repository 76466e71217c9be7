/*
 * Flies a particle between two reel cells along a curved path. MoveAsync creates a particle
 * control, parents it under the particles_holder node and puts it on the source cell's centre. It
 * then shows the particle, runs an interpolation action for FlyDuration, and finally hides and
 * detaches it. Several moves can run at once, each with its own particle, all sharing the one
 * holder node.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using static TelmeRia.Shared.SlotUiControlFactory;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic.RandomWild;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic;

public class Slot279ParticlesController
{
    /// <summary>
    /// Passed to WithDuration as the length of each flight, so every particle takes the same time
    /// whatever the distance.
    /// </summary>
    private const int FlyDuration = 1000;
    
    private readonly IRhombusReelEngine _reelEngine;
    private readonly IRegularUiControlFactory _controlFactory;
    private readonly IFramePulse _framePulse;
    
    /// <summary>
    /// Found in the slot scene on first use, not at construction.
    /// </summary>
    private readonly Lazy<ContainerNode> _particleHolder;
    public Slot279ParticlesController(ISlotSceneProvider sceneProvider,
        IRhombusReelEngine reelEngine,
        IRegularUiControlFactory controlFactory,
        IFramePulse framePulse)
    {
        _reelEngine = reelEngine;
        _controlFactory = controlFactory;
        _framePulse = framePulse;
        _particleHolder = new Lazy<ContainerNode>(() =>
            sceneProvider.SlotScene.FindById<ContainerNode>("particles_holder"));
    }

    public async Task MoveAsync(IconIndex sourceIndex, IconIndex targetIndex, CancellationToken token)
    {
        var particle = await _controlFactory.CreateAndInitializeAsync<Slot279FreeSpinsParticle>(token);
        _particleHolder.Value.AddChild(particle);
        // The position is set before Show so the particle first appears on the source cell.
        // GetMoveAction starts from the same point, so there is no jump when the action begins.
        particle.TransformModel.Position = _reelEngine.GetIconPositionOnReels(sourceIndex) + _reelEngine.GetIconMiddlePositionOffset();
        particle.Show();
        await _framePulse.StartActionAsync(GetMoveAction(sourceIndex, targetIndex, particle), token);
        particle.Hide();
        _particleHolder.Value.RemoveChild(particle);
    }

    private Monosyne.Actions.Interval.AbstractIntervalAction GetMoveAction(IconIndex sourceIndex, IconIndex targetIndex,
        AbstractNode particle)
    {
        var startPosition = _reelEngine.GetIconPositionOnReels(sourceIndex) + _reelEngine.GetIconMiddlePositionOffset();
        var endPosition = _reelEngine.GetIconPositionOnReels(targetIndex) + _reelEngine.GetIconMiddlePositionOffset();
        var action =
            new Monosyne.Actions.Interval.InterpolateIntervalAction<Monosyne.Vector2D>()
                .WithAction((Monosyne.Vector2D v) =>
                {
                    particle.TransformModel.Position = v;
                })
                .WithInterpolateFunction(Interpolate)
                .WithValues(startPosition, endPosition)
                .WithDuration(FlyDuration);
        return action;
    }

    /// <summary>
    /// The control points keep the end points' X but sit at Y = 0, so the path bows toward the Y =
    /// 0 line. Taking the helper as a standard cubic Bézier, a move from (100, 400) to (300, 400)
    /// passes (200, 100) at amount 0.5. For X, 0.125·100 + 0.375·100 + 0.375·300 + 0.125·300 = 200,
    /// and for Y, 0.125·400 + 0.125·400 = 100.
    /// </summary>
    private Monosyne.Vector2D Interpolate(Monosyne.Vector2D src, Monosyne.Vector2D dest, float amount)
    {
        return Monosyne.Vector2D.CubicBezierInterpolation(src, new Monosyne.Vector2D(src.X, 0), new Monosyne.Vector2D(dest.X, 0),
            dest, amount);
    }
}
