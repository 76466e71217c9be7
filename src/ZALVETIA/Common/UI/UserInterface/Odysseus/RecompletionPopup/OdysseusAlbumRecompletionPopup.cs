/*
 * Binds a popup layout to nodes of its scene object and exposes two actions: the left button
 * raises LetsGoClicked and the right button closes the popup through the inherited Close.
 * InitializeComponents resolves every node by id, with each lookup scoped to a node found before
 * it. OnInitialize then hooks the button clicks, so those fields must already be set. The four
 * placeholder properties hand out inner containers of each button so other code can place content
 * in them: the left button maps to the LetsGo names and the right button to the NotNow names.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Many;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using System;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.RecompletionPopup;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.RecompletionPopup;


[DynamicSceneResource("{Odysseus}/RecompletionPopup/recompletionPopup.object")]
public class OdysseusAlbumRecompletionPopup : PopupV3Layout<Monosyne.Unit>, IAlbumRecompletionPopup, IDynamicAssetsAlbumRecompletionPopup
{
    /// <summary>
    /// Up names the event that LeftBtn_Up and RightBtn_Up send, written there as a literal string.
    /// </summary>
    public static class States
    {
        public const string Up = "up";
    }

    protected ContainerNode _bg;
    protected ButtonNode _leftBtn;
    protected ButtonNode _rightBtn;
    protected ContainerNode _placeholder;
    protected ColorCorrectionNode _leftBtnPlaceholder;
    protected ColorCorrectionNode _rightBtnPlaceholder;
    protected ContainerNode _leftBtnbgBtnPlaceholder;
    protected ContainerNode _rightBtnbgBtnPlaceholder;
    protected ContainerNode _leftBtnbgBtnPlaceholderplaceholder;
    protected ContainerNode _leftBtnleftBtnPlaceholderplaceholder;
    protected ContainerNode _rightBtnbgBtnPlaceholderplaceholder;
    protected ContainerNode _rightBtnrightBtnPlaceholderplaceholder;
    /// <summary>
    /// Raised from the left button's click through ?.Invoke, so with no subscriber the click does
    /// nothing.
    /// </summary>
    public event Action? LetsGoClicked;

    public OdysseusAlbumRecompletionPopup(ContainerNode node) : base(node)
    { }

    public ContainerNode BackgroundPlaceHolder => _placeholder;

    public ContainerNode NotNowButtonBackgroundPlaceholder => _rightBtnbgBtnPlaceholderplaceholder;

    public ContainerNode NotNowButtonPlaceholder => _rightBtnrightBtnPlaceholderplaceholder;

    public ContainerNode LetsGoButtonBackgroundPlaceholder => _leftBtnbgBtnPlaceholderplaceholder;

    public ContainerNode LetsGoButtonPlaceholder => _leftBtnleftBtnPlaceholderplaceholder;

    public void SetRestartCountState(int restartCount)
    {
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        _leftBtn.Clicked += () => LetsGoClicked?.Invoke();
        // The right button closes the popup directly and raises no event of its own.
        _rightBtn.Clicked += Close;
    }
    public void LeftBtn_Up()
    {
        _leftBtn.StateMachine.SendEvent("up");
    }
    public void RightBtn_Up()
    {
        _rightBtn.StateMachine.SendEvent("up");
    }
    protected override void InitializeComponents()
    {
        _bg = _sceneObject.FindById<ContainerNode>("bg");
        _leftBtn = _sceneObject.FindById<ButtonNode>("leftBtn");
        _rightBtn = _sceneObject.FindById<ButtonNode>("rightBtn");
        _placeholder = _bg.FindById<ContainerNode>("placeholder");
        _leftBtnPlaceholder = _leftBtn.FindById<ColorCorrectionNode>("leftBtnPlaceholder");
        _rightBtnPlaceholder = _rightBtn.FindById<ColorCorrectionNode>("rightBtnPlaceholder");
        // Both buttons hold a child with the id bgBtnPlaceholder, and the same holds for
        // placeholder further down. Scoping each FindById to the button or node found before keeps
        // the left and right fields pointing at different nodes, so these lines must come after
        // _leftBtn, _rightBtn and their ColorCorrection placeholders are assigned.
        _leftBtnbgBtnPlaceholder = _leftBtn.FindById<ContainerNode>("bgBtnPlaceholder");
        _rightBtnbgBtnPlaceholder = _rightBtn.FindById<ContainerNode>("bgBtnPlaceholder");
        _leftBtnbgBtnPlaceholderplaceholder = _leftBtnbgBtnPlaceholder.FindById<ContainerNode>("placeholder");
        _leftBtnleftBtnPlaceholderplaceholder = _leftBtnPlaceholder.FindById<ContainerNode>("placeholder");
        _rightBtnbgBtnPlaceholderplaceholder = _rightBtnbgBtnPlaceholder.FindById<ContainerNode>("placeholder");
        _rightBtnrightBtnPlaceholderplaceholder = _rightBtnPlaceholder.FindById<ContainerNode>("placeholder");
        base.InitializeComponents();
    }
}
