/*
 * Start-slot animation that runs the base animation in its on state and uses a one-shot 3000 ms
 * timer to show a praise. After the base creates the animation, it is moved to the world position
 * of the start_animation_placeholder node and given iPad scaling and draw order 2. Load must run
 * first, since that setup searches the stored scene. The animation is disabled when the start
 * response needs cloning.
 */
namespace TelmeRia.Slot.Slot.Slot83.StartSlot {
  using System.Threading;
  using System.Threading.Tasks;
  using TelmeRia.Shared;
  using TelmeRia.Shared.Slot.Common.Events;
  using TelmeRia.Slot.Components;
  using TelmeRia.Slot.Components.Praise;
  using TelmeRia.Slot.Components.StartSlot;
  using TelmeRia.Slot.Slot.Slot83;
  using TelmeRia.Slot.SlotCommon;
  using Monosyne;
  using Monosyne.Components;
  using Monosyne.Ext;
  using Monosyne.Utils;
  using Monosyne.Scene.V3;
  using ReelsEngine.V2ToV3Migration;
  using ShowPraiseEvent = TelmeRia.Slot.Components.Praise.PraiseEvents.ShowPraiseEvent;

  class Slot83StartSlotAnimationComponent : StartSlotAnimationV3Component {
    private const int StartApplauseDelay = 3000;
    private const int AnimationDrawOrder = 2;
    private GameComponent _slotScene;
    private GameTimer _applauseTimer;
    private TaskCompletionSource<Unit> _applauseCompletionSource;

    public Slot83StartSlotAnimationComponent() : base("on") {
    }

    public override void Load(SlotCommon.LoadContext context) {
      base.Load(context);
      _slotScene = context.Scene;
    }

    protected override async Task CreateAnimationAsync() {
      await base.CreateAnimationAsync();
      SetupAnimation();
    }

    private void SetupAnimation() {
      var position = _slotScene.BfSearch<ControlNode>("start_animation_placeholder").TransformModel.WorldTransform.Position;
      Animation.TransformModel.AddIpadScale();
      Animation.TransformModel.Position = position;
      Animation.DrawOrder = AnimationDrawOrder;
    }

    protected override Task PlayAnimationAsync(CancellationToken token) {
      _applauseCompletionSource = new TaskCompletionSource<Unit>();
      _applauseTimer = new GameTimer(StartApplauseDelay, GameTimer.TimerMode.Once);
      _applauseTimer.Elapsed += StartApplause;
      // The returned task completes only when both the base animation and the praise have
      // finished. Each call replaces the timer and the completion source.
      return Task.WhenAll(base.PlayAnimationAsync(token), _applauseCompletionSource.Task);
    }

    private async void StartApplause() {
      // The handler unsubscribes itself, so each timer triggers the praise only once.
      _applauseTimer.Elapsed -= StartApplause;

      var showPraiseEvent = new ShowPraiseEvent();
      MachineEnvironment.EventAggregator.SendMessageAsync(showPraiseEvent);
      // Waits for the praise to finish before completing the source that PlayAnimationAsync
      // joined.
      await showPraiseEvent.Task;

      _applauseCompletionSource.SetResult(Unit.Nothing);
    }
    protected override bool IsEnable() {
      return base.IsEnable() && !Slot83Utils.IsNeedRunCloning(StartGameResponse);
    }
  }
}
