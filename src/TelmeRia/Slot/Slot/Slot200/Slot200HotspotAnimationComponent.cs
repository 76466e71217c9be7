/*
 * Drives the two hotspot boxes and single reel icons on the first reel engine. Initialize finds
 * the "hotspot_left" and "hotspot_right" scene nodes, takes the longer of their "loop" state
 * durations as the effect length, and puts both boxes in the "static" state. It then records each
 * box's starting draw order and raises both boxes above it. The other methods either post state
 * events to both boxes, or switch each box between its starting draw order and that order plus
 * DrawOrderOffset. The icon methods start animations on force-stopped reel entities, and WinIcon
 * returns a delay matching the icon's "anim" length.
 */
#nullable disable
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components;
using System.Linq;
using System.Threading.Tasks;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot200
{
  public class Slot200HotspotAnimationComponent : SlotComponent, IHotspotAnimation
  {
    /// <summary>
    /// Added to a box's recorded starting draw order to lift it; with a starting order of 5 the box
    /// sits at 15 when on top and back at 5 when at the bottom.
    /// </summary>
    private const int DrawOrderOffset = 10;

    private const string LandingStateName = "landing";
    private const string InvisibleStateName = "blank";

    private ReelEngine _reelEngine;
    
    private AbstractNode _leftBox;
    private AbstractNode _rightBox;

    private int _leftInitialDrawOrder;
    private int _rightInitialDrawOrder;

    private int _effectLengthMls;

    public override void Initialize()
    {
      base.Initialize();

      // Engine 0 is the only reel engine this component uses. The cast throws if the environment
      // is not a MultiEngineMachineEnvironment.
      _reelEngine = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[0];

      _leftBox = MachineEnvironment.SlotScene.FindById<AbstractNode>("hotspot_left");
      _rightBox = MachineEnvironment.SlotScene.FindById<AbstractNode>("hotspot_right");

      // The longer of the two "loop" durations, cast to int. HighlightBothAsync waits this long,
      // so its task does not finish before either box's loop has had time to play.
      _effectLengthMls = (int) System.Math.Max(_leftBox.FindStateDuration("loop"), _rightBox.FindStateDuration("loop"));

      _leftBox.PostStateMachineEvent("static");
      _rightBox.PostStateMachineEvent("static");

      // The starting orders must be read before PutLeftTop and PutRightTop run. The Put methods
      // always compute from these stored values, so repeated calls never add up.
      _leftInitialDrawOrder = _leftBox.DrawOrder;
      _rightInitialDrawOrder = _rightBox.DrawOrder;

      PutLeftTop();
      PutRightTop();
    }

    public void LandFirstSpot()
    {
      _leftBox.PostStateMachineEvent(LandingStateName);
    }

    public void LandSecondSpot()
    {
      _rightBox.PostStateMachineEvent(LandingStateName);
    }

    /// <summary>
    /// Posts the same "static" events as MakeBothStatic.
    /// </summary>
    public void ResetSpots()
    {
      _leftBox.PostStateMachineEvent("static");
      _rightBox.PostStateMachineEvent("static");
    }

    public void PutLeftTop()
    {
      _leftBox.DrawOrder = _leftInitialDrawOrder + DrawOrderOffset;
    }

    public void PutLeftBottom()
    {
      _leftBox.DrawOrder = _leftInitialDrawOrder;
    }

    public void PutRightTop()
    {
      _rightBox.DrawOrder = _rightInitialDrawOrder + DrawOrderOffset;
    }

    public void PutRightBottom()
    {
      _rightBox.DrawOrder = _rightInitialDrawOrder;
    }

    public Task HighlightBothAsync()
    {
      _leftBox.PostStateMachineEvent("loop");
      _rightBox.PostStateMachineEvent("loop");

      // The returned task is only a timer. The box animations are started by the events above and
      // are not awaited.
      return Task.Delay(_effectLengthMls);
    }

    public void MakeBothStatic()
    {
      _leftBox.PostStateMachineEvent("static");
      _rightBox.PostStateMachineEvent("static");
    }

    public void HideBoth()
    {
      _leftBox.PostStateMachineEvent(InvisibleStateName);
      _rightBox.PostStateMachineEvent(InvisibleStateName);
    }

    public void LandIcon(int reelIndex, int lineIndex)
    {
      // Reads the entity at the given reel and row as left by a force stop, then plays its
      // "anticipation" animation.
      var icon = _reelEngine.GetForceStopedEntity(reelIndex, lineIndex);
      _reelEngine.StartAnimation(icon,"anticipation");
    }

    public Task WinIcon(int reelIndex, int lineIndex)
    {
      var icon = _reelEngine.GetForceStopedEntity(reelIndex, lineIndex);
      _reelEngine.StartAnimation(icon,"anim");
      
      // The icon id is read from the entity's DrawableIndex component. It is then used to look up
      // the icon's default visual in the icon model.
      var drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
      var iconId = icon.Get<int>(drawableIndex);
      var defIconVisual = MachineEnvironment.IconModel.Icon(iconId, true, 0).GetChildren().First();

      // The delay equals the "anim" state duration of the first child of that visual, so callers
      // can await the end of the win animation.
      return Task.Delay((int) defIconVisual.FindStateDuration("anim"));
    }
  }
}
