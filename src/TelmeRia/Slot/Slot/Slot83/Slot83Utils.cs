/*
 * Holds Slot83 state shared between components through one lazily created instance: the cloning
 * flag, the twink wait action and a stored recovery respin. The static IsNeedRunCloning checks
 * whether the third reel of a response contains icon 15, so a response needs at least three reels.
 */
namespace TelmeRia.Slot.Slot.Slot83 {
  using System.Linq;
  using TelmeRia.Core.BaseGame;
  using TelmeRia.Core.ReelNetAPI;

  class Slot83Utils {
    public bool IsRunCloning;
    public WaitAction TwinkAction { get; }
    public SpinResponse RecoveryReSpin { get; private set; }
    private static Slot83Utils _instance;

    public bool TwinkAnimationPlayed {
      // This property is write-only: true clears Skip on the wait action, and false sets it.
      set { TwinkAction.Skip = !value; }
    }

    private Slot83Utils() {
      TwinkAction = new WaitAction();
    }

    public static Slot83Utils Create() {
      return _instance ?? (_instance = new Slot83Utils());
    }

    public void SetRecoveryReSpin(SpinResponse response) {
      this.RecoveryReSpin = response;
    }

    public void ResetRecoveryReSpin() {
      this.RecoveryReSpin = null;
    }

    public static bool IsNeedRunCloning(SpinResponse current) {
      return current.ViewReels[2].Any(t => t == 15);
    }

    public void Clear() {
      IsRunCloning = false;
      TwinkAction.Skip = true;
    }
  }
}
