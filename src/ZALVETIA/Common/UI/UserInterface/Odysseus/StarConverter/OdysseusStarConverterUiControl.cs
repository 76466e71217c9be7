/*
 * Wraps the star converter scene: a convert button, a chest holder, a progress bar holder, a
 * background placeholder, a sound indicator and two tooltips. Each of these is driven through its
 * own state machine by sending it named events. Outer code calls UpdateConvertButtonState,
 * UpdateSoundState, StarConverterAnimation and the tooltip Show methods, hears the convert button
 * through ConvertClicked, and fills the three exposed containers with its own content. Each
 * tooltip is closed from inside the control by a click on its own fakeButton child.
 * InitializeComponents resolves the nodes as a chain of scoped lookups down from
 * sceneStarConverter, and OnInitialize subscribes to three of them, so those fields must be set
 * first.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter;
using ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.StarConverter;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.StarConverter;


[SceneResource("Odysseus/StarConverter/scene.object")]
public class OdysseusStarConverterUiControl : UiControl, IAlbumStarConverterUiControl, IStarConverterChestHolder, IStarConverterProgressBarHolder, IAlbumDynamicBackgroundHolder
{
    /// <summary>
    /// The event names sent below. Default and Up are shared names, and Default is sent to both the
    /// starConverterContainer and the minStarsTooltipStates machines.
    /// </summary>
    public static class States
    {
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

    protected ProjectionBoundsNode _sceneStarConverter;
    protected BoundsLayoutElementNode _starConverter;
    protected ControlNode _starConverterStates;
    protected ControlNode _starConverterContainer;
    protected ColorCorrectionNode _bg;
    protected ControlNode _soundBg;
    protected ButtonNode _convertBtn;
    protected ContainerNode _currentChestHolder;
    protected ControlNode _barHolder;
    protected ControlNode _minStarsTooltipStates;
    protected ControlNode _closedTooltipSC;
    protected ContainerNode _bgPlaceholder;
    protected ControlNode _soundBtnState;
    protected BitmapTextNode _minStarsTxt;
    protected ButtonNode _minStarsTooltipStatesfakeButton;
    protected ButtonNode _closedTooltipSCfakeButton;

    public event Action? ConvertClicked;

    public ContainerNode CurrentChestHolder => _currentChestHolder;

    public ContainerNode ProgressBarHolder => _barHolder;

    public ContainerNode BackgroundPlaceHolder => _bgPlaceholder;

    public int ConvertPrice { get; set; }

    /// <summary>
    /// Write-only: the number goes straight into the minStarsTxt text with no formatting, so 25
    /// shows as 25, and nothing keeps the value for reading back.
    /// </summary>
    public int MinStarsAmount
    {
        set => _minStarsTxt.TextRenderer.Text = value.ToString();
    }

    public OdysseusStarConverterUiControl(AbstractNode rootNode) : base(rootNode)
    {
    }

    public void StarConverterAnimation()
    {
        StarConverterContainer_Anim();
    }

    public void ShowMinStarsTooltip()
    {
        MinStarsTooltipStates_ShowTooltip();
    }

    /// <summary>
    /// Moves two separate state machines together, the soundBg node and the soundBtnState node
    /// inside the convert button: true sends sound_play and music, false sends sound_stop and mute.
    /// </summary>
    public void UpdateSoundState(bool play)
    {
        if (play)
        {
            SoundBg_SoundPlay();
            SoundBtnState_Music();
        }
        else
        {
            SoundBg_SoundStop();
            SoundBtnState_Mute();
        }
    }

    /// <summary>
    /// true sends up and false sends disable to the convert button; this button's machine uses the
    /// event disable, not dis as in the picker popup.
    /// </summary>
    public void UpdateConvertButtonState(bool isEnabled)
    {
        if (isEnabled)
        {
            ConvertBtn_Up();
        }
        else
        {
            ConvertBtn_Disable();
        }
    }

    /// <summary>
    /// Shows the tooltip on the closedTooltipSC node. Within this class, only a click on that
    /// node's fakeButton hides it again, though outside code can also call
    /// ClosedTooltipSC_HideTooltip.
    /// </summary>
    public void ShowTimerTooltip()
    {
        ClosedTooltipSC_ShowTooltip();
    }

    /// <summary>
    /// The subscriptions come before base.OnInitialize here. The two fakeButton clicks hide their
    /// own tooltip and raise no event outward, while the convert click is passed on through
    /// ConvertClicked, which does nothing when nobody has subscribed.
    /// </summary>
    protected override void OnInitialize()
    {
        _convertBtn.Clicked += () => ConvertClicked?.Invoke();
        _minStarsTooltipStatesfakeButton.Clicked += MinStarsTooltipStates_HideTooltip;
        _closedTooltipSCfakeButton.Clicked += ClosedTooltipSC_HideTooltip;
        base.OnInitialize();
    }

    public void StarConverterContainer_Default()
    {
        _starConverterContainer.StateMachine.SendEvent("default");
    }
    public void StarConverterContainer_Anim()
    {
        _starConverterContainer.StateMachine.SendEvent("anim");
    }
    public void SoundBg_SoundPlay()
    {
        _soundBg.StateMachine.SendEvent("sound_play");
    }
    public void SoundBg_SoundStop()
    {
        _soundBg.StateMachine.SendEvent("sound_stop");
    }
    public void ConvertBtn_Up()
    {
        _convertBtn.StateMachine.SendEvent("up");
    }
    public void ConvertBtn_Disable()
    {
        _convertBtn.StateMachine.SendEvent("disable");
    }
    public void SoundBtnState_Music()
    {
        _soundBtnState.StateMachine.SendEvent("music");
    }
    public void SoundBtnState_Mute()
    {
        _soundBtnState.StateMachine.SendEvent("mute");
    }
    public void MinStarsTooltipStates_Default()
    {
        _minStarsTooltipStates.StateMachine.SendEvent("default");
    }
    public void MinStarsTooltipStates_ShowTooltip()
    {
        _minStarsTooltipStates.StateMachine.SendEvent("showTooltip");
    }
    public void MinStarsTooltipStates_HideTooltip()
    {
        _minStarsTooltipStates.StateMachine.SendEvent("hideTooltip");
    }
    public void MinStarsTooltipStatesfakeButton_Up()
    {
        _minStarsTooltipStatesfakeButton.StateMachine.SendEvent("up");
    }
    public void ClosedTooltipSC_DefaultTooltip()
    {
        _closedTooltipSC.StateMachine.SendEvent("defaultTooltip");
    }
    public void ClosedTooltipSC_ShowTooltip()
    {
        _closedTooltipSC.StateMachine.SendEvent("showTooltip");
    }
    public void ClosedTooltipSC_HideTooltip()
    {
        _closedTooltipSC.StateMachine.SendEvent("hideTooltip");
    }
    public void ClosedTooltipSCfakeButton_Up()
    {
        _closedTooltipSCfakeButton.StateMachine.SendEvent("up");
    }
    protected override void InitializeComponents()
    {
        _sceneStarConverter = _sceneObject.FindById<ProjectionBoundsNode>("sceneStarConverter");
        _starConverter = _sceneStarConverter.FindById<BoundsLayoutElementNode>("starConverter");
        _starConverterStates = _starConverter.FindById<ControlNode>("starConverterStates");
        _starConverterContainer = _starConverterStates.FindById<ControlNode>("starConverterContainer");
        _bg = _starConverterContainer.FindById<ColorCorrectionNode>("bg");
        _soundBg = _starConverterContainer.FindById<ControlNode>("soundBg");
        _convertBtn = _starConverterContainer.FindById<ButtonNode>("convertBtn");
        _currentChestHolder = _starConverterContainer.FindById<ContainerNode>("currentChestHolder");
        _barHolder = _starConverterContainer.FindById<ControlNode>("barHolder");
        _minStarsTooltipStates = _starConverterContainer.FindById<ControlNode>("minStarsTooltipStates");
        _closedTooltipSC = _starConverterContainer.FindById<ControlNode>("closedTooltipSC");
        // bgPlaceholder is looked up inside bg and soundBtnState inside the convert button, and
        // both tooltips own a child with the id fakeButton. Each lookup must therefore stay scoped
        // to its parent node, and every parent must be assigned on an earlier line.
        _bgPlaceholder = _bg.FindById<ContainerNode>("bgPlaceholder");
        _soundBtnState = _convertBtn.FindById<ControlNode>("soundBtnState");
        _minStarsTxt = _minStarsTooltipStates.FindById<BitmapTextNode>("minStarsTxt");
        _minStarsTooltipStatesfakeButton = _minStarsTooltipStates.FindById<ButtonNode>("fakeButton");
        _closedTooltipSCfakeButton = _closedTooltipSC.FindById<ButtonNode>("fakeButton");
        base.InitializeComponents();
    }
}
