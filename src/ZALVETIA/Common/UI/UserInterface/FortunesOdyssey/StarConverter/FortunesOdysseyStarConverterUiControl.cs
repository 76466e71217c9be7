/*
 * Wraps the star converter scene object and drives it through its nodes' state machines.
 * InitializeComponents looks up each node by id, walking down the hierarchy from the scene root.
 * OnInitialize then hooks up the button clicks: a convert-button click is re-raised as
 * ConvertClicked, and a click on a tooltip's fakeButton hides that tooltip. The public methods
 * turn game-level calls into one or two named events on those nodes. Every member that touches a
 * node needs the lookups to have run first, because until then the fields are null.
 */
#region

using System;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter;
using Monosyne.Fsm;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.StarConverter {
  [DynamicSceneResourceAttribute("{FortuneBattles}/StarConverter/scene.object")]
  public class FortunesOdysseyStarConverterUiControl
       : UiControl, IAlbumStarConverterUiControl, IStarConverterChestHolder, IStarConverterProgressBarHolder {
    protected Monosyne.Scene.V3.ProjectionBoundsNode _sceneStarConverter;
    protected Monosyne.Scene.V3.Layout.BoundsLayoutElementNode _starConverter;
    protected Monosyne.Scene.V3.ControlNode _starConverterStates;
    protected Monosyne.Scene.V3.ControlNode _starConverterContainer;
    protected Monosyne.Scene.V3.ControlNode _soundBg;
    protected Monosyne.Scene.V3.Widgets.ButtonNode _convertBtn;
    protected Monosyne.Scene.V3.ContainerNode _currentChestHolder;
    protected Monosyne.Scene.V3.ControlNode _barHolder;
    protected Monosyne.Scene.V3.ControlNode _minStarsTooltipStates;
    protected Monosyne.Scene.V3.ControlNode _closedTooltipSC;
    protected Monosyne.Scene.V3.ControlNode _soundBtnState;
    protected Monosyne.Scene.V3.BitmapTextNode _minStarsTxt;
    protected Monosyne.Scene.V3.Widgets.ButtonNode _minStarsTooltipStatesfakeButton;
    protected Monosyne.Scene.V3.Widgets.ButtonNode _closedTooltipSCfakeButton;
    /// <summary>
    /// Raised from the convert button's Clicked handler set up in OnInitialize, so it fires once
    /// per button click and only after initialization.
    /// </summary>
    public event Action ConvertClicked;

    public Monosyne.Scene.V3.ContainerNode CurrentChestHolder {
      get { return _currentChestHolder; }
    }

    /// <summary>
    /// _barHolder is declared as ControlNode but is handed out as a ContainerNode, so callers get
    /// only its container behaviour.
    /// </summary>
    public Monosyne.Scene.V3.ContainerNode ProgressBarHolder {
      get { return _barHolder; }
    }

    /// <summary>
    /// Only stored here; nothing in this control reads it or shows it.
    /// </summary>
    public int ConvertPrice { get; set; }

    /// <summary>
    /// Write-only: the number goes straight into the tooltip's text node, so 25 shows as "25". It
    /// cannot be read back, and it must not be set before InitializeComponents has found
    /// _minStarsTxt.
    /// </summary>
    public int MinStarsAmount { set { _minStarsTxt.TextRenderer.Text = value.ToString(); } }

    public FortunesOdysseyStarConverterUiControl(Monosyne.Scene.V3.AbstractNode rootNode)
        : base(rootNode) { }

    public void StarConverterAnimation() { StarConverterContainer_Anim(); }

    public void ShowMinStarsTooltip() { MinStarsTooltipStates_ShowTooltip(); }

    /// <summary>
    /// Switches the background sound node and the sound icon inside the convert button together, so
    /// the two can't drift apart.
    /// </summary>
    public void UpdateSoundState(bool play) {
      if (play) {
        SoundBg_SoundPlay();
        SoundBtnState_Music();
      } else {
        SoundBg_SoundStop();
        SoundBtnState_Mute();
      }
    }

    /// <summary>
    /// Enabling sends the "up" state rather than a dedicated enable event, so the enabled look is
    /// the button's normal idle state.
    /// </summary>
    public void UpdateConvertButtonState(bool isEnabled) {
      if (isEnabled) {
        ConvertBtn_Up();
      } else {
        ConvertBtn_Disable();
      }
    }

    public void ShowTimerTooltip() { ClosedTooltipSC_ShowTooltip(); }

    protected override void OnInitialize() {
      // The lambda reads ConvertClicked at click time, so subscribers added after initialization
      // are still called. The null check makes a click with no subscribers do nothing.
      _convertBtn.Clicked += () => { ConvertClicked?.Invoke(); };
      // Both tooltips close through their own fakeButton clicks; no timer here hides them.
      _minStarsTooltipStatesfakeButton.Clicked += MinStarsTooltipStates_HideTooltip;
      _closedTooltipSCfakeButton.Clicked += ClosedTooltipSC_HideTooltip;

      base.OnInitialize();
    }

    /// <summary>
    /// These strings must match event names defined in the scene's state machines. "default" is
    /// shared by the container and the min-stars tooltip, and "up" by the convert button and both
    /// fakeButtons.
    /// </summary>
    public static class States {
      public const string Default = "default";
      public const string Anim = "anim";
      public const string SoundPlay = "sound_play";
      public const string SoundStop = "sound_stop";
      public const string Up = "up";
      public const string Disable = "disable";
      public const string Music = "music";
      public const string Mute = "mute";
      public const string ShowTooltip = "showTooltip";
      public const string HideTooltip = "hideTooltip";
      public const string DefaultTooltip = "defaultTooltip";
    }

    /// <summary>
    /// Each helper sends a single event without checking the current state, so the state machine
    /// decides what a repeated or out-of-order event does.
    /// </summary>
    public void StarConverterContainer_Default() { _starConverterContainer.StateMachine.SendEvent(States.Default); }
    public void StarConverterContainer_Anim() { _starConverterContainer.StateMachine.SendEvent(States.Anim); }
    public void SoundBg_SoundPlay() { _soundBg.StateMachine.SendEvent(States.SoundPlay); }
    public void SoundBg_SoundStop() { _soundBg.StateMachine.SendEvent(States.SoundStop); }
    public void ConvertBtn_Up() { _convertBtn.StateMachine.SendEvent(States.Up); }
    public void ConvertBtn_Disable() { _convertBtn.StateMachine.SendEvent(States.Disable); }
    public void SoundBtnState_Music() { _soundBtnState.StateMachine.SendEvent(States.Music); }
    public void SoundBtnState_Mute() { _soundBtnState.StateMachine.SendEvent(States.Mute); }
    public void MinStarsTooltipStates_Default() { _minStarsTooltipStates.StateMachine.SendEvent(States.Default); }
    public void MinStarsTooltipStates_ShowTooltip() { _minStarsTooltipStates.StateMachine.SendEvent(States.ShowTooltip); }
    public void MinStarsTooltipStates_HideTooltip() { _minStarsTooltipStates.StateMachine.SendEvent(States.HideTooltip); }
    public void MinStarsTooltipStatesfakeButton_Up() { _minStarsTooltipStatesfakeButton.StateMachine.SendEvent(States.Up); }
    public void ClosedTooltipSC_DefaultTooltip() { _closedTooltipSC.StateMachine.SendEvent(States.DefaultTooltip); }
    public void ClosedTooltipSC_ShowTooltip() { _closedTooltipSC.StateMachine.SendEvent(States.ShowTooltip); }
    public void ClosedTooltipSC_HideTooltip() { _closedTooltipSC.StateMachine.SendEvent(States.HideTooltip); }
    public void ClosedTooltipSCfakeButton_Up() { _closedTooltipSCfakeButton.StateMachine.SendEvent(States.Up); }
    /// <summary>
    /// Each lookup searches under a node found earlier, so the order of these lines matters. Both
    /// tooltips contain an id "fakeButton", and searching under different parents keeps the two
    /// apart.
    /// </summary>
    protected override void InitializeComponents() {
      _sceneStarConverter = _sceneObject.FindById<Monosyne.Scene.V3.ProjectionBoundsNode>("sceneStarConverter");
      _starConverter = _sceneStarConverter.FindById<Monosyne.Scene.V3.Layout.BoundsLayoutElementNode>("starConverter");
      _starConverterStates = _starConverter.FindById<Monosyne.Scene.V3.ControlNode>("starConverterStates");
      _starConverterContainer = _starConverterStates.FindById<Monosyne.Scene.V3.ControlNode>("starConverterContainer");
      _soundBg = _starConverterContainer.FindById<Monosyne.Scene.V3.ControlNode>("soundBg");
      _convertBtn = _starConverterContainer.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("convertBtn");
      _currentChestHolder = _starConverterContainer.FindById<Monosyne.Scene.V3.ContainerNode>("currentChestHolder");
      _barHolder = _starConverterContainer.FindById<Monosyne.Scene.V3.ControlNode>("barHolder");
      _minStarsTooltipStates = _starConverterContainer.FindById<Monosyne.Scene.V3.ControlNode>("minStarsTooltipStates");
      _closedTooltipSC = _starConverterContainer.FindById<Monosyne.Scene.V3.ControlNode>("closedTooltipSC");
      _soundBtnState = _convertBtn.FindById<Monosyne.Scene.V3.ControlNode>("soundBtnState");
      _minStarsTxt = _minStarsTooltipStates.FindById<Monosyne.Scene.V3.BitmapTextNode>("minStarsTxt");
      _minStarsTooltipStatesfakeButton = _minStarsTooltipStates.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("fakeButton");
      _closedTooltipSCfakeButton = _closedTooltipSC.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("fakeButton");
      base.InitializeComponents();
    }
  }
}
