/*
 * Controls the respins presentation. Initialize looks up the respin panel, count text, start
 * popup, prize panel, board button, main background and the two slot nodes by scene id. It also
 * creates an ActionLauncher driven by the game's frame pulse. Most methods post one state event to
 * one of these nodes. The async methods chain events in order, show the win popup through the
 * event aggregator, or run a timed sequence that changes the count text halfway through a panel
 * animation. Dispose releases the launcher.
 */
#nullable disable
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UIControls.ScreenServices;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Shared.Slot.Events;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot200
{
  public class Slot200ReSpinsAnimationComponent : SlotComponent, IRespinAnimation
  {
    private const string PopupPath = "slot/popups/endrespins/scene.object";
    private const string RecycleStateName = "recycle";
    private const string SpendStateName = "spend";
    
    private AbstractNode _prizePanel;
    private AbstractNode _boardButton;
    private AbstractNode _mainSceneBg;
    private AbstractNode _mainSlot;
    private AbstractNode _respinsSlot;
    private AbstractNode _respinPanel;
    private BitmapTextNode _respinsCount;
    private AbstractNode _startPopup;

    /// <summary>
    /// Runs interval actions on the frame pulse; used only by UpdateCountAsync.
    /// </summary>
    private ActionLauncher _actionLauncher;
    
    public override void Initialize()
    {
      base.Initialize();
      _respinPanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("respin_panel");
      _respinsCount = MachineEnvironment.SlotScene.FindById<BitmapTextNode>("respin_txt");
      _startPopup = MachineEnvironment.SlotScene.FindById<AbstractNode>("respin_start_popup");
      _prizePanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("prize_panel");
      _boardButton = MachineEnvironment.SlotScene.FindById<AbstractNode>("board_btn");
      _mainSceneBg = MachineEnvironment.SlotScene.FindById<AbstractNode>("reel_bg_0");
      _mainSlot = MachineEnvironment.SlotScene.FindById<AbstractNode>("slot_0");
      _respinsSlot = MachineEnvironment.SlotScene.FindById<AbstractNode>("slot_1");
      _actionLauncher = new ActionLauncher(MachineEnvironment.SlotScene.Game.FramePulse);
    }

    public void DisableMonopolyButton()
    {
      _boardButton.PostStateMachineEvent("dis");
    }

    public void EnableMonopolyButton()
    {
      _boardButton.PostStateMachineEvent("up");
    }

    public void DisableQuests()
    {
      _prizePanel.PostStateMachineEvent("off");
    }

    public void EnableQuests()
    {
      _prizePanel.PostStateMachineEvent("on");
    }

    /// <summary>
    /// Turns off scatter mode and free-spin mode on the footer.
    /// </summary>
    public void HideFreeSpinsPanel()
    {
      MachineEnvironment.Footer.SetScatterMode(false);
      MachineEnvironment.Footer.SetFreeSpinMode(false);
    }

    public void ShowFreeSpinsPanel()
    {
      // Unlike HideFreeSpinsPanel, this sets only free spin mode and does not touch scatter mode.
      MachineEnvironment.Footer.SetFreeSpinMode(true);
    }

    /// <summary>
    /// ShowRespinsSlot and ShowMainSlot switch between slot_0 and slot_1. Each one hides one slot
    /// and shows the other.
    /// </summary>
    public void ShowRespinsSlot()
    {
      _mainSlot.PostStateMachineEvent("hide");
      _respinsSlot.PostStateMachineEvent("show");
    }

    public void ShowMainSlot()
    {
      _mainSlot.PostStateMachineEvent("default");
      _respinsSlot.PostStateMachineEvent("hide");
    }

    public void SetFreeSpinBg()
    {
      _mainSceneBg.PostStateMachineEvent("fs");
    }

    public void SetRegularSpinBg()
    {
      _mainSceneBg.PostStateMachineEvent("default");
    }

    public async Task ShowRespinsWinPopupAsync(double winAmount)
    {
      try
      {
        // The popup is loaded from PopupPath and receives the win rounded to a whole number.
        // Math.Round rounds halves to even, so 12.5 becomes 12 and 13.5 becomes 14.
        var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<RespinsWinPopup>(PopupPath);
        popup.PostInitialize((long)System.Math.Round(winAmount));
        var showPopupEvent = new SlotEvents.ShowPopupV3Event(popup.Root, popup.ShowCompletionSource);
        MachineEnvironment.EventAggregator.SendMessage(showPopupEvent);
        // Completes when the popup's completion source is set. A cancellation is caught below and
        // ends the method quietly.
        await popup.ShowCompletionSource.Task;
      }
      catch (System.OperationCanceledException) { }
    }

    public override void Dispose()
    {
      // The null-conditional call lets Dispose run even if Initialize never created the launcher.
      _actionLauncher?.Dispose();
      base.Dispose();
    }

    public async Task ShowRespinsAsync()
    {
      // The panel is set to "static" only after the start popup's "anim" event has completed.
      await _startPopup.PostStateMachineEventAsync("anim");
      await _respinPanel.PostStateMachineEventAsync("static");
    }

    public async Task HideRespinsAsync()
    {
      // The three panel events run one after another: "completed", then "hide", then back to
      // "default".
      await _respinPanel.PostStateMachineEventAsync("completed");
      await _respinPanel.PostStateMachineEventAsync("hide");
      await _respinPanel.PostStateMachineEventAsync("default");
    }

    public Task UpdateCountAsync(int respinsCount, bool increasing)
    {
      // "recycle" plays when the count goes up and "spend" when it goes down.
      var stateName = increasing ? RecycleStateName : SpendStateName;
      // Half of the state's duration is used on each side of the text update. A duration of 800
      // gives a wait of 400, then the new count, then another 400.
      var animTime = _respinPanel.FindStateDuration(stateName) / 2f;
      _respinPanel.PostStateMachineEvent(stateName);
      var animation = new SequenceInterval(
        new EmptyIntervalAction(animTime),
        new FuncIntervalAction(
          () =>
          {
            SetCount(respinsCount);
          },
          true),
        new EmptyIntervalAction(animTime)
      );
      // The returned task finishes when the whole sequence has run on the action launcher.
      return StartAnimationAsync(animation);
    }
    
    public void SetCount(int respinsCount)
    {
      _respinsCount.TextRenderer.Text = respinsCount.ToString();
    }

    private Task StartAnimationAsync(AbstractIntervalAction animation)
    {
      return _actionLauncher.StartActionAsync(animation);
    }
  }
}
