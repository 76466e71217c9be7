/*
 * Wraps one stacked-animation component of type T and forwards load, initialize, unload and
 * dispose calls to it. Run trims the spin result's super stacks to at most one entry, starts the
 * stacked animation and holds the awaiter until the animation ends. The footer stays in busy-spin
 * from then until the animation either ends or fails to start. When it ends, a random voice-over
 * is posted to the random_voice node if the scene has one.
 */
namespace TelmeRia.Slot.Slot.Slot82 {
  using System;
  using TelmeRia.Core;
  using TelmeRia.Slot.Components;
  using TelmeRia.Slot.Components.Stack;
  using TelmeRia.Slot.SlotCommon;
  using Slots.Common.API.Model.Machine;
  using Monosyne.Components;
  using Monosyne.Ext;
  using Monosyne.Ext.Utils;
  using Monosyne.Scene.V3;
  using ReelsEngine.V2ToV3Migration;

  class Slot82SingleStackedAnimComponent<T> : SlotComponent, IRunnerComponent where T : StackedAnimationComponent, new() {
    private const int StackedVoiceOversCount = 8;
    private readonly StackedAnimationComponent _stackedAnimComponent;
    private LoadContext _loadContext;
    private AbstractNode _randomVoice;
    private readonly Random _random = new Random();

    public Slot82SingleStackedAnimComponent() {
      _stackedAnimComponent = new T();
    }

    public override void Load(LoadContext context) {
      _loadContext = context;
      _stackedAnimComponent.Load(context);
      _stackedAnimComponent.SetGameEnvironment(MachineEnvironment);
    }

    public override void OnGameSceneLoaded(GameComponent scene) {
      _randomVoice = scene.FindById<AbstractNode>("random_voice");
    }

    public override void Initialize() {
      _stackedAnimComponent.Initialize();
    }

    public override void Unload(LoadContext context) {
      _stackedAnimComponent.Unload(context);
    }

    public void Run(Awaiter<bool> awaiter) {
      // Without a super-stack list nothing happens, not even the footer change.
      if (_loadContext?.ResponseWrapper?.SpinResult?.superStacks == null) {
        return;
      }

      MachineEnvironment.Footer.ToBusySpin();
      var superStacks = _loadContext.ResponseWrapper.SpinResult.superStacks;
      // Leading entries without a multiplier are dropped. The first entry with a multiplier stays,
      // and it is relabelled as the plain wild if the split wild leads it. Example: [plain,
      // split-wild with multiplier, other] becomes a single wild-led entry once the trim below
      // runs.
      while (superStacks.Count > 0) {
        if (superStacks[0].withMultiplier) {
          if (superStacks[0].leadIconId != Slot82Constants.SplitWildIconId) {
            break;
          }

          superStacks[0].leadIconId = Slot82Constants.WildIconId;
          break;
        }

        superStacks.RemoveAt(0);
      }
      // If no entry had a multiplier, the list ends up empty and is replaced by null on the spin
      // result.
      if (superStacks.Count > 1) {
        superStacks.RemoveRange(1, superStacks.Count - 1);
      }
      else if (superStacks.Count == 0) {
        _loadContext.ResponseWrapper.SpinResult.superStacks = null;
      }

      if (!_stackedAnimComponent.StartAnimations(_loadContext.ResponseWrapper.SpinResult)) {
        MachineEnvironment.Footer.ToIdleSpin();
        return;
      }

      awaiter.AddRef();
      EventUtils.SubscribeFireOnceEvent(a => _stackedAnimComponent.OnAnimationEnded += a, a => _stackedAnimComponent.OnAnimationEnded -= a, () => {
        awaiter.Release();
        MachineEnvironment.Footer.ToIdleSpin();
        if (_randomVoice != null) {
          _randomVoice.PostStateMachineEventAsync("default");
          // Random.Next excludes the upper bound 8, so the events run from vo_0 to vo_7.
          _randomVoice.PostStateMachineEventAsync("vo_" + _random.Next(0, StackedVoiceOversCount));
        }
      });
    }
    
    public override void Dispose() {
      _stackedAnimComponent.Dispose();
      base.Dispose();
    }
  }
}
