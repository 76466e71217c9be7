/*
 * Runs the treasure hunt top panel: the round ribbon, a progress bar whose maximum is 100, a row
 * of milestone controls and effect nodes on the bar. InitializeComponents must have resolved the
 * nodes before any other member uses them. SetProgress sets the bar value at once, while
 * UpdateProgressAsync animates it with effects shown. Milestones are added with AddMilestone and
 * are detached from the row again on deinitialize.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.TopPanel
{
  [SceneResource("TreasureHunt/TopPanel/scene.object")]
  public class TreasureHuntTopPanelUiControl : UiControl
  {
    protected BitmapTextNode _roundNumTxt;
    protected ProgressBarNode _progressBar;
    protected LinearLayoutGroupNode _chestTypePlaceholder;
    protected ControlNode _ribbonRounds;
    protected LinearLayoutGroupNode _prizeLine;
    protected ControlNode _particlesHolderEnd;
    protected ControlNode _particlesToPbEnd;
    protected ControlNode _waveAnimation;
    protected ControlNode _shineParticles;
    protected ControlNode _progressGlow;
    protected ControlNode _looper;

    public ContainerNode ParticlesEndHolder
    {
      get
      {
        return this._particlesHolderEnd;
      }
    }

    public LinearLayoutGroupNode RewardHolder
    {
      get
      {
        return this._prizeLine;
      }
    }

    public TreasureHuntTopPanelUiControl(AbstractNode rootNode) : base(rootNode)
    {
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      // Values given to SetProgress and UpdateProgressAsync are read against this maximum of 100.
      this._progressBar.Numeric.Max = 100f;
    }

    public void SetProgress(float progressValue)
    {
      this._progressBar.Numeric.Value = progressValue;
    }

    /// <summary>
    /// Shows glow, wave and shine, then animates from the bar's current value to progressValue over
    /// duration. Only the shine is hidden afterward, so glow and wave stay shown until their Hide
    /// methods are called. If the awaited action ends in an exception, the shine also stays shown.
    /// </summary>
    public async Task UpdateProgressAsync(float progressValue, int duration, CancellationToken cancellationToken)
    {
      this.ProgressGlow_Show();
      this.WaveAnimation_Show();
      this.ShineParticles_Show();
      AbstractAction progressBarValueAction = this._progressBar.GetAnimateProgressBarValueAction(this._progressBar.Numeric.Value, progressValue, duration);
      await this._progressBar.StartActionAsync(progressBarValueAction, cancellationToken);
      this.ShineParticles_Hide();
    }

    public void AddMilestone(MilestoneUiControl milestoneUiControl)
    {
      // UpdateLayout is called after each add so the row is laid out again to include the new
      // control.
      this._chestTypePlaceholder.AddLayoutElementAsChild<MilestoneUiControl>(milestoneUiControl);
      this._chestTypePlaceholder.UpdateLayout();
    }

    public void SetRound(int round)
    {
      // A round of 1 or less turns the ribbon off and leaves the text as it was. For example,
      // round 3 writes ToOrdinal(3) into the text and turns the ribbon on.
      if (round > 1)
      {
        this._roundNumTxt.TextRenderer.Text = round.ToOrdinal();
        this.RibbonRounds_On();
      }
      else
        this.RibbonRounds_Off();
    }

    protected override void OnDeinitialize()
    {
      // Children are detached by reparenting before the base teardown, so milestone controls added
      // here do not stay in the row.
      this._chestTypePlaceholder.RemoveAllChildren(ComponentRemoveMode.ByReparent);
      base.OnDeinitialize();
    }

    public void WaveAnimation_Hide()
    {
      this._waveAnimation.StateMachine.SendEvent("hide");
    }

    public void WaveAnimation_Show()
    {
      this._waveAnimation.StateMachine.SendEvent("show");
    }

    public void ShineParticles_Hide()
    {
      this._shineParticles.StateMachine.SendEvent("hide");
    }

    public void ShineParticles_Show()
    {
      this._shineParticles.StateMachine.SendEvent("show");
    }

    public void Looper_Loop0()
    {
      this._looper.StateMachine.SendEvent("loop0");
    }

    public void Looper_Loop1()
    {
      this._looper.StateMachine.SendEvent("loop1");
    }

    public void Looper_Loop2()
    {
      this._looper.StateMachine.SendEvent("loop2");
    }

    public void ProgressGlow_Hide()
    {
      this._progressGlow.StateMachine.SendEvent("hide");
    }

    public void ProgressGlow_Show()
    {
      this._progressGlow.StateMachine.SendEvent("show");
    }

    public void RibbonRounds_Off()
    {
      this._ribbonRounds.StateMachine.SendEvent("off");
    }

    public void RibbonRounds_On()
    {
      this._ribbonRounds.StateMachine.SendEvent("on");
    }

    protected override void InitializeComponents()
    {
      this._roundNumTxt = this._sceneObject.FindById<BitmapTextNode>("roundNumTxt");
      this._progressBar = this._sceneObject.FindById<ProgressBarNode>("progressBar");
      this._chestTypePlaceholder = this._sceneObject.FindById<LinearLayoutGroupNode>("chestTypePlaceholder");
      this._ribbonRounds = this._sceneObject.FindById<ControlNode>("ribbonRounds");
      this._prizeLine = this._sceneObject.FindById<LinearLayoutGroupNode>("prizeLine");
      this._particlesHolderEnd = this._sceneObject.FindById<ControlNode>("particlesHolderEnd");
      this._particlesToPbEnd = this._sceneObject.FindById<ControlNode>("particlesToPbEnd");
      // The bar's effect nodes are searched under _progressBar, and the looper under
      // _shineParticles, so these lines depend on the lookups above them.
      this._waveAnimation = this._progressBar.FindById<ControlNode>("waveAnimation");
      this._shineParticles = this._progressBar.FindById<ControlNode>("shineParticles");
      this._progressGlow = this._progressBar.FindById<ControlNode>("progressGlow");
      this._looper = this._shineParticles.FindById<ControlNode>("looper");
      base.InitializeComponents();
    }

    /// <summary>
    /// Mirrors the event strings. The methods send literals, so changing these constants does not
    /// change what is sent.
    /// </summary>
    public static class States
    {
      public const string Hide = "hide";
      public const string Show = "show";
      public const string Loop0 = "loop0";
      public const string Loop1 = "loop1";
      public const string Loop2 = "loop2";
      public const string Off = "off";
      public const string On = "on";
    }
  }
}
