/*
 * Plays a highlight when the third reel stops on icon 3. The stopped entity for the first icon 3
 * is redrawn as icon 15, and its twink animation and the mag_icon_stop sound are played. The
 * component then waits the length of the twink before stopping the animation. The cloning flag and
 * the twink wait action are shared with other code through the single Slot83Utils instance. Load
 * must run before Initialize, which reads the stored reels game and scene.
 */
namespace TelmeRia.Slot.Slot.Slot83 {
  using TelmeRia.Core;
  using TelmeRia.Core.BaseGame;
  using TelmeRia.Slot.Components;
  using Monosyne;
  using Monosyne.Actions.Interval;
  using Monosyne.Components;
  using Monosyne.Ext;
  using Monosyne.Scene.V3;
  using Monosyne.Scene.V3.Actions;
  using Monosyne.Scene.V3.Attachments;
  using ReelsEngine;
  using ReelsEngine.V2ToV3Migration;

  class Slot83ReelStopedComponent : SlotComponent {
    private Slot83ReelEngine _reelEngine;
    private BaseReelsGame _reelsGame;
    private GameEnvironment _gameEnvironment;
    private int _twinkDuration;
    private Slot83Utils _utils;
    private GameComponent _slotScene;
    private AbstractNode _iconSound;

    public override void Load(SlotCommon.LoadContext context) {
      _reelsGame = context.ReelsGame;
      _gameEnvironment = context.GameEnvironment;
      _slotScene = context.Scene;
    }

    public override void Initialize() {
      _reelEngine = _reelsGame.ReelEngine as Slot83ReelEngine;
      _reelEngine.ReelStoped += ReelEngineOnReelStoped;
      _iconSound = _slotScene.BfSearch<ControlNode>("mag_icon_stop");
      // The twink length is taken from icon 15's twink action and truncated to whole milliseconds,
      // so 1250.7 becomes 1250.
      _twinkDuration = (int)((_gameEnvironment.IconModel.Icon(15) as ControlNode).Actions["twink"] as AbstractIntervalAction).DurationInMilliseconds;
      _utils = Slot83Utils.Create();
    }

    private async void ReelEngineOnReelStoped(int reelIndex) {
      // Only the third reel, index 2, is checked, the same reel that IsNeedRunCloning tests.
      if (reelIndex == 2) {
        var symbols = GameStateMachine.Stop.CurrentResponse.ViewReels[reelIndex];
        for (var reelPosition = 0; reelPosition < symbols.Count; reelPosition++) {
          var symbol = symbols[reelPosition];
          if (symbol == 3) {
            // The flag is set before the entity lookup, so cloning is flagged even when no stopped
            // entity is found and no animation plays.
            _utils.IsRunCloning = true;
            var stopedEntity = _reelEngine.GetForceStopedEntity(reelIndex, reelPosition);
            if (stopedEntity == null) {
              break;
            }

            // Clears TwinkAction.Skip for the length of the animation; it is set again after the
            // wait.
            _utils.TwinkAnimationPlayed = true;
            var drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
            stopedEntity.Set(drawableIndex, 15);
            _reelEngine.StartAnimation(stopedEntity, "twink");

            _iconSound.PostStateMachineEvent("default");
            _iconSound.PostStateMachineEvent("on");
            await GameTimer.Wait(_twinkDuration);

            _reelEngine.StopAnimation(stopedEntity, "twink");
            _utils.TwinkAnimationPlayed = false;
            // Only the first icon 3 on the reel is handled.
            break;
          }
        }
      }
    }

    public override void Unsubscribe() {
      if (_reelEngine != null) {
        _reelEngine.ReelStoped -= ReelEngineOnReelStoped;
      }

      // Also resets the shared cloning flag and sets TwinkAction.Skip.
      _utils?.Clear();
    }
  }
}
