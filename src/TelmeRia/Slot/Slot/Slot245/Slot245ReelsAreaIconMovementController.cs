/*
 * Moves icons across a respin grid in which every row is a separate reel engine. A point's Y
 * selects the row. The respin-mode engine index list maps that row to an engine in the multi-reel
 * engine. X is the reel inside that engine, and row 0 is always used. Moves use exponential
 * ease-in-out. Setting an icon is deferred into an interval action, so the swap happens when the
 * action sequence reaches it.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using System.Collections.Generic;
  using Monosyne;
  using Monosyne.Actions;
  using Monosyne.Actions.Interval;
  using Monosyne.Scene.V3;
  using Monosyne.Utils.Tweeners;
  using TelmeRia.Core;
  using TelmeRia.Shared.Slot.Components.MovableIcons;
  using TelmeRia.Shared.Slot.MultiEngine;
  using TelmeRia.Shared.Slot.ReelEngineInfra;
  using TelmeRia.Slot.MultiEngine.SlotSwitch;
  using TelmeRia.Slot.Scene;

  public class Slot245ReelsAreaIconMovementController : ReelsAreaIconMovementController
  {
    private readonly IMultiReelEngine _multiReelEngine;
    /// <summary>
    /// Read once in the constructor. Later changes to the config's mode mapping are not seen.
    /// </summary>
    private readonly IList<int> _respinEngineIndexConfig;

    /// <summary>
    /// Reads the stopped icon at reel X, row 0, of the engine for row Y.
    /// </summary>
    protected override int GetIconId(Point position) => this.GetEngine(position.Y).GetStopedIconIndex(position.X, 0);

    public Slot245ReelsAreaIconMovementController(
      IFramePulse framePulse,
      IReelEngine reelEngine,
      IMultiReelEngine multiReelEngine,
      ISlotSceneProvider slotSceneProvider,
      ISlotSwitchEngineConfig config,
      string containerName,
      int emptyIconId)
      : base(framePulse, reelEngine, slotSceneProvider, containerName, emptyIconId)
    {
      this._multiReelEngine = multiReelEngine;
      // The config must already be loaded, because the lookup needs RespinSlotMode as a key in
      // SlotModeEngineIndexes.
      this._respinEngineIndexConfig = config.GetModeEngineIndexes(config.RespinSlotMode);
    }

    protected override InterpolateIntervalAction<Vector2D> GetMoveAction(
      AbstractNode source,
      Vector2D targetPosition)
    {
      InterpolateIntervalAction<Vector2D> moveAction = base.GetMoveAction(source, targetPosition);
      // Keeps the base action's endpoints and duration, and only changes its easing to exponential
      // ease-in-out from 0 to 1.
      moveAction.WithTimeFunction(t => Expo.EaseInOut(t, 0.0f, 1f));
      return moveAction;
    }

    protected override AbstractIntervalAction GetSetIconAction(
      Point position,
      int iconId)
    {
      // Wrapped in a lambda so that the engine lookup and icon change run when the action runs,
      // not when it is built.
      return new FuncIntervalAction(() => this.GetEngine(position.Y).SetIconId(position.X, 0, iconId), true);
    }

    private IReelEngine GetEngine(int yPosition)
    {
      // For example, with respin indexes [1, 2, 3], row 2 maps to engine 3. Y must be a valid
      // index into that list.
      int key = this._respinEngineIndexConfig[yPosition];
      return this._multiReelEngine.ReelEngines[key];
    }
  }
}
