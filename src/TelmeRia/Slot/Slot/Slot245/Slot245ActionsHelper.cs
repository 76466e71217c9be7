/*
 * Plays a nudge sound before the reels move. Initialize looks up the "icon_13_nudge" control node
 * in the sound scene. Each call to ExecuteActionsBeforeReelsMovingAsync posts "play" to that
 * node's state machine. The after-move step and Deinitialize do nothing.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using System.Collections.Generic;
  using System.Threading.Tasks;
  using Monosyne.Components;
  using Monosyne.Ext;
  using TelmeRia.Slot.Slot.Slot124;
  using Monosyne.Scene.V3;
  using TelmeRia.Shared.Slot.Components;
  using ReelsEngine.V2ToV3Migration;

  public class Slot245ActionsHelper : ISlotActionsHelper
  {
    private ControlNode _sound;

    public void Initialize(GameComponent gameScene, GameComponent soundScene)
    {
      var icon13Nudge = soundScene.FindById<ControlNode>("icon_13_nudge");
      // If the node is not found, _sound keeps whatever value it had.
      if (icon13Nudge != null)
        _sound = icon13Nudge;
    }


    public void Deinitialize()
    {
    }

    public Task ExecuteActionsBeforeReelsMovingAsync(IEnumerable<int> reels)
    {
      // Depends on Initialize having run first. The reels argument is ignored, so the same event
      // fires whatever reels are moving.
      _sound.PostStateMachineEvent("play");
      return Task.CompletedTask;
    }

    public Task ExecuteActionsAfterReelsMovingAsync(IEnumerable<int> reels) => Task.CompletedTask;
  }
}
