/*
 * Extends the inherited jackpot component with a jackpot win step that runs after the reels stop.
 * Run reads the stop response, turns its jackpot checkpoint into a coin amount and, only when that
 * amount is non-zero, keeps the awaiter open while it plays the win animation on every matching
 * icon and then shows the win popup. Animations run on a private ActionLauncher driven by the game
 * frame pulse. That launcher is paused whenever the component goes inactive and is disposed along
 * with the component, so Initialize must run before Run.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.ShiftedCounter;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot147.Jackpot {
  internal class Slot147JackpotComponent : Slot125JackpotComponent {
    private const string WinPopupPath = "slot/popups/doubloon_jackpot/scene.object"; 
    private ReelEngine _reelEngine;
    private ActionLauncher _actionLauncher;
    private SlotPopupController _slotPopupController;


    public Slot147JackpotComponent(IList<int> jackpotProgressiveIds, TelmeRia.Slot.SlotCommon.Slot125.Config.IJackpotConfig slotConfig) :base(jackpotProgressiveIds, slotConfig) {}

    public override void Initialize() {
      base.Initialize();
      var me = (TelmeRia.Shared.Slot.MultiEngine.MultiEngineMachineEnvironment)MachineEnvironment;
      _reelEngine = me.MultiReelEngines.ReelEngines[0];
      _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
      _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
    }

    /// <summary>
    /// Left empty so that the base setup of free-spins buttons does not run for this slot.
    /// </summary>
    protected override void InitializeFreeSpinsButtons() {}

    protected override CellPropsProvider GetCellPropsProvider() {
      return base.GetCellPropsProvider().WithCellShift('1', 0.15f);
    }

    /// <summary>
    /// The win is the total bet times the checkpoint multiplier, rounded with Math.Round's default
    /// to-even rule. For example, a bet of 100 and a multiplier of 2.5 give 250, and 12.5 rounds to
    /// 12. When there is no checkpoint, 0 is returned, which Run reads as "no jackpot".
    /// </summary>
    private long GetJackpotWinAmount(SpinResponse spinResponse) {
      var progressiveCheckpoint = Slot147Helper.GetJackpotCheckpoint(spinResponse);
      if (progressiveCheckpoint == null)
        return 0;
      double multiplier = progressiveCheckpoint.ValueAsDouble();

      return (long) (System.Math.Round(spinResponse.GetTotalBet() * multiplier));
    }

    private async Task ShowPopup(long winAmount) {
      var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<InnerJackpotPopupWithSkipV3>(WinPopupPath);
      popup.SetWin(winAmount);
      await _slotPopupController.ShowAsyncV3(popup);
    }
    
    protected override bool IsNeedToStopCounters(SpinResponse current) { 
      // Counters also stop on a spin where the helper reports a received jackpot, not only in the
      // cases the base class covers.
      return base.IsNeedToStopCounters(current) || Slot147Helper.IsJackpotReceived(current);
    }

    protected override void OnActiveChanged(GameComponent pulser) {
      base.OnActiveChanged(pulser);
      // Launched animations freeze while the component is inactive and resume when it is active
      // again.
      _actionLauncher.Pause = !pulser.Active;
    }

    public override void Dispose() {
      // The null check covers Dispose being called before Initialize has created the launcher.
      _actionLauncher?.Dispose();
      base.Dispose();
    }

    private bool IsJackpotIcon(int id) => id is 13 or 14 or 15;

    private List<IconIndex> GetJackpotIcons(List<List<int>> viewReels) {
      List<IconIndex> icons = new List<IconIndex>();
      for (int i = 0; i < viewReels.Count; i++) {
        for (int j = 0; j < viewReels[i].Count; j++) {
          var iconId = viewReels[i][j];
          if (IsJackpotIcon(iconId)) {
            icons.Add(new IconIndex(i, j, iconId));  
          }
        }
      }
      return icons;
    }

    /// <summary>
    /// Every icon's win animation starts in parallel. After the delay, every animation stops in
    /// parallel. Icons with no stopped entity at their cell are skipped.
    /// </summary>
    private AbstractIntervalAction CreateAnimationActions(List<IconIndex> icons) {
      List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
      List<AbstractIntervalAction> stopActions = new List<AbstractIntervalAction>();

      // The wait length comes from the "anim_jackpot_win" action of icon 13 and is applied to
      // every icon, whatever its own id.
      float animDuration = _reelEngine.IconModel.Icon(13, true).GetActions()["anim_jackpot_win"].DurationInMilliseconds;
      for (int i = 0; i < icons.Count; i++) {
        IconIndex icon = icons[i];
        var e = _reelEngine.GetStopedEntity(icon.Reel, icon.Line);
        if (e != null) {
          actions.Add(new FuncIntervalAction(() => {
            _reelEngine.StartAnimation(e, "anim_jackpot_win");
          }));
          
          stopActions.Add(new FuncIntervalAction(() => {
            _reelEngine.StopAnimation(e, "anim_jackpot_win");
          }));
        }
      }

      // The stop step is delayed by the animation length plus 300 ms. With a 1000 ms animation,
      // the stops fire at 1300 ms. The delay still applies when no icons were found.
      return new SequenceInterval(new ParallelInterval(actions),
                                  new DelayAction(animDuration + 300f), 
                                  new ParallelInterval(stopActions));
    }

    /// <summary>
    /// base.Run goes first so that the inherited jackpot handling is in place before this extra win
    /// step.
    /// </summary>
    public override async void Run(Awaiter<bool> awaiter) {
      base.Run(awaiter);
      
      var response = GameStateMachine.Stop.CurrentResponse;
      
      long win = GetJackpotWinAmount(response);
      // Returning before AddRef leaves the awaiter untouched when there is no jackpot.
      if (win == 0)
        return;
      
      // The extra reference holds the caller until the animation and the popup are finished. It is
      // released at the end even if a cancellation was caught.
      awaiter.AddRef();
      // The Win message carries the jackpot amount plus the spin's own win, and it is sent before
      // the animation starts.
      MachineEnvironment.EventAggregator.SendMessage(new Win(win + response.WinAmount));
      try {
        var icons = GetJackpotIcons(response.ViewReels);
        await _actionLauncher.StartActionAsync(CreateAnimationActions(icons)); 
        
        await ShowPopup(win);
      } catch (System.OperationCanceledException) {
        //nothing to do
      }

      // Jackpot values are refreshed and their animations restarted after the popup closes or is
      // cancelled.
      UpdateJackpots(false);
      StartJackpotsAnimations(false);
      
      awaiter.Release();
    }
  }
}
