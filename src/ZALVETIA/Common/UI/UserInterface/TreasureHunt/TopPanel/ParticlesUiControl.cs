/*
 * Wraps a particles node whose state machine is switched between hide, show and explosion. It also
 * exposes the explosion animation so a caller can run it as an interval action.
 */
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.TopPanel
{
  [SceneResource("TreasureHunt/TopPanel/particles.object")]
  public class ParticlesUiControl : UiControl
  {
    protected ControlNode _particlesState;

    /// <summary>
    /// Looked up from the state node on every get.
    /// </summary>
    public AbstractIntervalAction ExplosionAction
    {
      get
      {
        return this._particlesState.GetAnimation("explosion");
      }
    }

    public ParticlesUiControl(AbstractNode rootNode) : base(rootNode)
    {
    }

    public void ParticlesState_Hide()
    {
      this._particlesState.StateMachine.SendEvent("hide");
    }

    public void ParticlesState_Show()
    {
      this._particlesState.StateMachine.SendEvent("show");
    }

    public void ParticlesState_Explosion()
    {
      this._particlesState.StateMachine.SendEvent("explosion");
    }

    protected override void InitializeComponents()
    {
      // Must run before any ParticlesState method or ExplosionAction, since all of them read this
      // field.
      this._particlesState = this._sceneObject.FindById<ControlNode>("particlesState");
      base.InitializeComponents();
    }

    public static class States
    {
      public const string Hide = "hide";
      public const string Show = "show";
      public const string Explosion = "explosion";
    }
  }
}
