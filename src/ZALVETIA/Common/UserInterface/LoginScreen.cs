/*
 * Drives a scene-backed login and loading screen: scene lookups bind node fields, button clicks
 * complete a pending credential prompt, and state-machine events switch which containers and
 * buttons are visible. Callers construct it, let initialization bind nodes and handlers, then call
 * LateInitialize to attach a downloaded background and button sounds. SetMode picks a layout from
 * the mode plus the OneConnect and Apple flags, and can cycle loading texts until cancelled.
 * LoginPromptAsync shows a login layout and awaits whichever credential button is clicked first,
 * while Advance animates the 0-to-1 progress bar over a time scaled from the bar's own action
 * duration.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.DownloadedBackgroundImages;
using ZALVETIA.Common.Model.Utils;
using ZALVETIA.Common.UI.UserInterface;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common.Authentication.Model;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface {
  [SceneResource("Login/scene.object")]
  public class LoginScreen : UiControl {
    private const DownloadBackgroundImageType DownloadImageType =
      DownloadBackgroundImageType.Preloader;

    /// <summary>
    /// Set only by LateInitialize, so it stays null until then; Dispose uses null-conditional
    /// access to cover that case.
    /// </summary>
    private IDownloadBackgroundImagesManager<SpriteNode>
      _downloadBackgroundImagesManager;

    /// <summary>
    /// Created fresh by each LoginPromptAsync call; the click handlers complete whichever source is
    /// current at the moment of the click.
    /// </summary>
    private TaskCompletionSource<CredentialType> _loginPromptSource;

    public ContainerNode TooltipPlaceholder {
      get => _tooltipContainer;
    }

    /// <summary>
    /// Drives the progress bar tweens in Advance; built on the game's frame pulse and disposed
    /// together with the screen.
    /// </summary>
    private readonly Animator _animator;

    /// <summary>
    /// Milliseconds the bar's own action takes to sweep the whole 0..1 range; Advance scales it by
    /// the distance the bar has to travel.
    /// </summary>
    private float _loadingDurationTime;
    /// <summary>
    /// Together with _appleSignIn, chooses which layout the Login mode shows; callers set both
    /// before calling SetMode.
    /// </summary>
    private bool _oneConnectLogin;
    private bool _appleSignIn;

    public event Action WhyConnectClicked;

    public LoginScreen(AbstractNode node) : base(node) {
      _animator = new Animator(node.Game.FramePulse);
    }

    /// <summary>
    /// Needs InitializeComponents to have run first, since it adds to _downloadBackground and
    /// subscribes the button nodes. When a preloader image is available it becomes a child of the
    /// download background container; otherwise the scene keeps only its default art.
    /// </summary>
    public void LateInitialize(
      IDownloadBackgroundImagesManager<SpriteNode>
        downloadBackgroundImagesManager
    ) {
      _downloadBackgroundImagesManager = downloadBackgroundImagesManager;
      if (_downloadBackgroundImagesManager.IsImageAvailable(
        DownloadBackgroundImageType.Preloader)) {
        var spriteNode = _downloadBackgroundImagesManager.GetImage(
          DownloadBackgroundImageType.Preloader);
        _downloadBackground.AddChild(spriteNode);
      }

      // Every button, both the loader-level ones and their counterparts under the connect-type and
      // animation groups, is registered with the sound manager so its clicks play sounds.
      Static.SoundManager.Subscribe(_oneConnectButton);
      Static.SoundManager.Subscribe(_facebookConnectButton);
      Static.SoundManager.Subscribe(_appleConnectButton);
      Static.SoundManager.Subscribe(_laterBtn);
      Static.SoundManager.Subscribe(_guestBtn);
      Static.SoundManager.Subscribe(_oneConnectBtn);
      Static.SoundManager.Subscribe(_fbBtn);
      Static.SoundManager.Subscribe(_appleBtn);
    }

    /// <summary>
    /// Runs after the node lookups, so the button fields are already bound here.
    /// </summary>
    protected override void OnInitialize() {
      base.OnInitialize();

      // Two buttons map to each credential: the loader-level buttons and their counterparts in the
      // nested groups share handlers, and both the later and guest buttons report Guest.
      _facebookConnectButton.Clicked += OnConnectBtnOnClicked;
      _oneConnectButton.Clicked += OnOneConnectBtnOnClicked;
      _appleConnectButton.Clicked += OnAppleConnectBtnOnClicked;
      _laterBtn.Clicked += OnLaterBtnOnClicked;
      _whyConnectButton.Clicked += OnWhyConnectBtnOnClicked;
      _guestBtn.Clicked += OnLaterBtnOnClicked;
      _oneConnectBtn.Clicked += OnOneConnectBtnOnClicked;
      _appleBtn.Clicked += OnAppleConnectBtnOnClicked;
      _fbBtn.Clicked += OnConnectBtnOnClicked;

      // Fixes the bar range to 0..1, so Advance and the reset in SetMode work in fractions of a
      // full load.
      _loading.Numeric.Min = _loading.Numeric.Value = 0;
      _loading.Numeric.Max = 1;

      // Reads the duration of the bar's current action when it is a ParallelInterval; any other
      // action, or a missing one, gives 0, which makes every Advance duration zero.
      _loadingDurationTime =
        (_loading.Actions[_loading.ActionId] as ParallelInterval)
        ?.DurationInMilliseconds ?? 0f;
    }

    private void OnWhyConnectBtnOnClicked() {
      WhyConnectClicked?.Invoke();
    }

    /// <summary>
    /// TrySetResult means only the first click completes a prompt; later clicks, and clicks while
    /// no prompt has been started, have no effect.
    /// </summary>
    private void OnAppleConnectBtnOnClicked() {
      _loginPromptSource?.TrySetResult(CredentialType.Apple);
    }

    private void OnOneConnectBtnOnClicked() {
      _loginPromptSource?.TrySetResult(CredentialType.OneConnect);
    }

    private void OnLaterBtnOnClicked() {
      _loginPromptSource?.TrySetResult(CredentialType.Guest);
    }

    private void OnConnectBtnOnClicked() {
      _loginPromptSource?.TrySetResult(CredentialType.Facebook);
    }

    /// <summary>
    /// The Apple, Facebook and OneConnect pages share the combined login container and differ only
    /// in the disclaimer text and the connect-button variant shown.
    /// </summary>
    private void ShowApplePage() {
      _disclaimer.ChangeText("Save your progress and play on other devices!");
      ConnectBtnType_AppleConnect();
      Container_LoginAll();
    }

    private void ShowFacebookPage() {
      _disclaimer.ChangeText("Save your progress and play on other devices!");
      ConnectBtnType_FbConnect();
      Container_LoginAll();
    }

    private void ShowOneConnectPage() {
      _disclaimer.ChangeText(
        "*Registration Package can only be collected one time");
      ConnectBtnType_OneConnect();
      Container_LoginAll();
    }

    /// <summary>
    /// Cleanup is skipped when called from a finalizer or a second time. Downloaded sprites are
    /// removed in dispose mode and the manager's cached preloader image is cleared, so the image
    /// does not outlive the screen.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && !IsDisposed) {
        _animator.Dispose();
        _downloadBackground?.RemoveAllChildren(ComponentRemoveMode.Dispose);
        _downloadBackgroundImagesManager?.Clear(
          DownloadBackgroundImageType.Preloader);

        _facebookConnectButton.Clicked -= OnConnectBtnOnClicked;
        _laterBtn.Clicked -= OnLaterBtnOnClicked;
        _oneConnectButton.Clicked -= OnOneConnectBtnOnClicked;
        _whyConnectButton.Clicked -= OnWhyConnectBtnOnClicked;
        _guestBtn.Clicked -= OnLaterBtnOnClicked;
        _oneConnectBtn.Clicked -= OnOneConnectBtnOnClicked;
        _appleBtn.Clicked -= OnAppleConnectBtnOnClicked;
        _fbBtn.Clicked -= OnConnectBtnOnClicked;
      }

      base.Dispose(disposing);
    }

    public void SetOneConnectLogin(bool oneConnectLogin) {
      _oneConnectLogin = oneConnectLogin;
    }

    public void SetAppleSignInStatus(bool appleSignIn) {
      _appleSignIn = appleSignIn;
    }

    /// <summary>
    /// Sends the container state for the mode. Loading with a non-empty text list awaits the
    /// cycling loop, which ends only by cancellation through ctc or another exception, so in that
    /// case the task never completes normally and the final bar reset is not reached. Modes not
    /// listed in the switch send nothing and only reset the bar.
    /// </summary>
    public async Task SetMode(LoginScreenMode mode,
      IReadOnlyList<LoadingConfigurableText> configurableTextList = null,
      CancellationToken ctc = default) {
      switch (mode) {
        case LoginScreenMode.Loading:
          Container_Loading();

          if (configurableTextList.IsNullOrEmpty()) break;

          TextFieldStates_ShowTxt();
          await StartLoadingTextAsync(configurableTextList, ctc);
          break;

        case LoginScreenMode.Login:
          // Flag pairs map to layouts: both set shows Facebook, OneConnect and Apple; OneConnect
          // only or Apple only shows Facebook plus that one; neither shows Facebook alone.
          if (_oneConnectLogin && _appleSignIn) {
            Container_LoginFacebookOneApple();
          } else if (_oneConnectLogin) {
            Container_LoginFacebookOne();
          } else if (_appleSignIn) {
            Container_LoginFacebookApple();
          } else {
            Container_LoginFacebook();
          }

          break;

        case LoginScreenMode.AppleLogin:
          ShowApplePage();
          break;

        case LoginScreenMode.FacebookLogin:
          ShowFacebookPage();
          break;

        case LoginScreenMode.OneConnectLogin:
          ShowOneConnectPage();
          break;
      }

      // Every mode that completes leaves the progress bar empty for the next Advance.
      _loading.Numeric.Value = 0;
    }

    /// <summary>
    /// Each pass shows one text uppercased, plays the intro transition, holds for that entry's time
    /// span, then plays the outro. The cancellation token is checked at the top of each pass and
    /// passed to every await.
    /// </summary>
    private async Task StartLoadingTextAsync(
      IReadOnlyList<LoadingConfigurableText> configurableTextList,
      CancellationToken ctc) {
      int index = 0;

      while (true) {
        ctc.ThrowIfCancellationRequested();

        _textField.ChangeText(configurableTextList[index].Text.ToUpper());
        await _txtChangeStates.PostStateMachineEventAsync("introTxt", ctc);

        await GameTimer.Wait(configurableTextList[index++].LoadingTextTimeSpan,
          null, ctc);

        // Wraps back to the first text: with three texts, showing index 2 makes index 3, which
        // becomes 0.
        index %= configurableTextList.Count;

        await _txtChangeStates.PostStateMachineEventAsync("outroTxt", ctc);
      }
    }

    /// <summary>
    /// The layout is set before the source is created, so clicks made while SetMode runs are
    /// ignored. Each call replaces the source, so clicks complete only the latest prompt.
    /// </summary>
    public async Task<CredentialType> LoginPromptAsync(
      LoginScreenMode loginScreenMode) {
      await SetMode(loginScreenMode);

      _loginPromptSource = new TaskCompletionSource<CredentialType>();
      return await _loginPromptSource.Task;
    }

    /// <summary>
    /// Duration is proportional to the distance moved: with the bar at 0.2, a target of 0.7 and a
    /// 2000 ms bar action, the tween lasts 0.5 × 2000 = 1000 ms. Stopping the animator first keeps
    /// an earlier tween from writing to the bar alongside the new one.
    /// </summary>
    public Task Advance(float newValue) {
      var duration =
        Math.Abs(newValue - _loading.Numeric.Value) * _loadingDurationTime;

      _animator.Stop();
      return _animator.InterpolateAsync(duration, _loading.Numeric.Value,
        newValue, f => { _loading.Numeric.Value = f; },
        MathHelper.LinearInterpolation);
    }

    /// <summary>
    /// String names of the scene's state-machine events; the helper methods below send the same
    /// literals directly.
    /// </summary>
    public static class States {
      public const string Splash = "splash";
      public const string Loading = "loading";
      public const string LoginFacebookOne = "LoginFacebookOne";
      public const string LoginFacebook = "LoginFacebook";
      public const string LoginFacebookApple = "LoginFacebookApple";
      public const string LoginFacebookOneApple = "LoginFacebookOneApple";
      public const string LoginAll = "loginAll";
      public const string HideLoad = "hideLoad";
      public const string LoadingDown = "loadingDown";
      public const string LoadingUp = "loadingUp";
      public const string HideTxt = "hideTxt";
      public const string ShowTxt = "showTxt";
      public const string IntroTxt = "introTxt";
      public const string StaticTxt = "staticTxt";
      public const string OutroTxt = "outroTxt";
      public const string Up = "up";
      public const string OneFb = "OneFb";
      public const string Fb = "Fb";
      public const string Intro = "intro";
      public const string Outro = "outro";
      public const string HideLogin = "hideLogin";
      public const string OneConnect = "oneConnect";
      public const string FbConnect = "fbConnect";
      public const string AppleConnect = "appleConnect";
      public const string Hide = "hide";
      public const string Show = "show";
    }

    /// <summary>
    /// Bound by InitializeComponents from the scene graph; each name matches the node id looked up
    /// there.
    /// </summary>
    protected ControlNode _container;
    protected ContainerNode _loader;
    protected SpriteNode _defaultBackground;
    protected ContainerNode _downloadBackground;
    protected ControlNode _loadingBarStates;
    protected ControlNode _textFieldStates;
    protected ButtonNode _laterBtn;
    protected ButtonNode _facebookConnectButton;
    protected ButtonNode _oneConnectButton;
    protected ButtonNode _whyConnectButton;
    protected ContainerNode _tooltipContainer;
    protected ButtonNode _appleConnectButton;
    protected ControlNode _loginAnimationStates;
    protected ProgressBarNode _loading;
    protected ControlNode _txtChangeStates;
    protected ControlNode _statesContainer;
    protected BitmapTextNode _disclaimer;
    protected ControlNode _connectBtnType;
    protected ButtonNode _guestBtn;
    protected ControlNode _secureCntStates;
    protected BitmapTextNode _textField;
    protected ButtonNode _oneConnectBtn;
    protected ButtonNode _fbBtn;
    protected ButtonNode _appleBtn;

    /// <summary>
    /// Each helper sends one named event to one node's state machine; what the event shows or hides
    /// is defined by the scene resource.
    /// </summary>
    public void Container_Splash() {
      _container.StateMachine.SendEvent("splash");
    }

    public void Container_Loading() {
      _container.StateMachine.SendEvent("loading");
    }

    public void Container_LoginFacebookOne() {
      _container.StateMachine.SendEvent("LoginFacebookOne");
    }

    public void Container_LoginFacebook() {
      _container.StateMachine.SendEvent("LoginFacebook");
    }

    public void Container_LoginFacebookApple() {
      _container.StateMachine.SendEvent("LoginFacebookApple");
    }

    public void Container_LoginFacebookOneApple() {
      _container.StateMachine.SendEvent("LoginFacebookOneApple");
    }

    public void Container_LoginAll() {
      _container.StateMachine.SendEvent("loginAll");
    }

    public void LoadingBarStates_HideLoad() {
      _loadingBarStates.StateMachine.SendEvent("hideLoad");
    }

    public void LoadingBarStates_LoadingDown() {
      _loadingBarStates.StateMachine.SendEvent("loadingDown");
    }

    public void LoadingBarStates_LoadingUp() {
      _loadingBarStates.StateMachine.SendEvent("loadingUp");
    }

    public void TextFieldStates_HideTxt() {
      _textFieldStates.StateMachine.SendEvent("hideTxt");
    }

    public void TextFieldStates_ShowTxt() {
      _textFieldStates.StateMachine.SendEvent("showTxt");
    }

    public void TxtChangeStates_IntroTxt() {
      _txtChangeStates.StateMachine.SendEvent("introTxt");
    }

    public void TxtChangeStates_StaticTxt() {
      _txtChangeStates.StateMachine.SendEvent("staticTxt");
    }

    public void TxtChangeStates_OutroTxt() {
      _txtChangeStates.StateMachine.SendEvent("outroTxt");
    }

    public void LaterBtn_Up() {
      _laterBtn.StateMachine.SendEvent("up");
    }

    public void StatesContainer_OneFb() {
      _statesContainer.StateMachine.SendEvent("OneFb");
    }

    public void StatesContainer_Fb() {
      _statesContainer.StateMachine.SendEvent("Fb");
    }

    public void FacebookConnectButton_Up() {
      _facebookConnectButton.StateMachine.SendEvent("up");
    }

    public void OneConnectButton_Up() {
      _oneConnectButton.StateMachine.SendEvent("up");
    }

    public void WhyConnectButton_Up() {
      _whyConnectButton.StateMachine.SendEvent("up");
    }

    public void AppleConnectButton_Up() {
      _appleConnectButton.StateMachine.SendEvent("up");
    }

    public void LoginAnimationStates_Intro() {
      _loginAnimationStates.StateMachine.SendEvent("intro");
    }

    public void LoginAnimationStates_Outro() {
      _loginAnimationStates.StateMachine.SendEvent("outro");
    }

    public void LoginAnimationStates_HideLogin() {
      _loginAnimationStates.StateMachine.SendEvent("hideLogin");
    }

    public void ConnectBtnType_OneConnect() {
      _connectBtnType.StateMachine.SendEvent("oneConnect");
    }

    public void ConnectBtnType_FbConnect() {
      _connectBtnType.StateMachine.SendEvent("fbConnect");
    }

    public void ConnectBtnType_AppleConnect() {
      _connectBtnType.StateMachine.SendEvent("appleConnect");
    }

    public void OneConnectBtn_Up() {
      _oneConnectBtn.StateMachine.SendEvent("up");
    }

    public void FbBtn_Up() {
      _fbBtn.StateMachine.SendEvent("up");
    }

    public void AppleBtn_Up() {
      _appleBtn.StateMachine.SendEvent("up");
    }

    public void GuestBtn_Up() {
      _guestBtn.StateMachine.SendEvent("up");
    }

    public void SecureCntStates_Hide() {
      _secureCntStates.StateMachine.SendEvent("hide");
    }

    public void SecureCntStates_Show() {
      _secureCntStates.StateMachine.SendEvent("show");
    }

    /// <summary>
    /// Every node is found under its parent in the scene tree (container, then Loader, then the
    /// nested groups), so the lookups must run in this order and the scene's hierarchy must match.
    /// The base call comes last, after all fields are bound.
    /// </summary>
    protected override void InitializeComponents() {
      _container = _sceneObject.FindById<ControlNode>("container");
      _loader = _container.FindById<ContainerNode>("Loader");
      _defaultBackground = _loader.FindById<SpriteNode>("DefaultBackground");
      _downloadBackground =
        _loader.FindById<ContainerNode>("DownloadBackground");
      _loadingBarStates = _loader.FindById<ControlNode>("loadingBarStates");
      _textFieldStates = _loader.FindById<ControlNode>("textFieldStates");
      _laterBtn = _loader.FindById<ButtonNode>("LaterBtn");
      _facebookConnectButton =
        _loader.FindById<ButtonNode>("facebookConnectButton");
      _oneConnectButton = _loader.FindById<ButtonNode>("oneConnectButton");
      _whyConnectButton = _loader.FindById<ButtonNode>("whyConnectButton");
      _tooltipContainer = _loader.FindById<ContainerNode>("tooltipContainer");
      _appleConnectButton = _loader.FindById<ButtonNode>("appleConnectButton");
      _loginAnimationStates =
        _loader.FindById<ControlNode>("loginAnimationStates");
      _loading = _loadingBarStates.FindById<ProgressBarNode>("loading");
      _txtChangeStates = _textFieldStates.FindById<ControlNode>("txtChangeStates");
      _statesContainer = _laterBtn.FindById<ControlNode>("statesContainer");
      _disclaimer = _loginAnimationStates.FindById<BitmapTextNode>("disclaimer");
      _connectBtnType =
        _loginAnimationStates.FindById<ControlNode>("connectBtnType");
      _guestBtn = _loginAnimationStates.FindById<ButtonNode>("guestBtn");
      _secureCntStates =
        _loginAnimationStates.FindById<ControlNode>("secureCntStates");
      _textField = _txtChangeStates.FindById<BitmapTextNode>("textField");
      _oneConnectBtn = _connectBtnType.FindById<ButtonNode>("oneConnectBtn");
      _fbBtn = _connectBtnType.FindById<ButtonNode>("fbBtn");
      _appleBtn = _connectBtnType.FindById<ButtonNode>("appleBtn");
      base.InitializeComponents();
    }
  }
}
