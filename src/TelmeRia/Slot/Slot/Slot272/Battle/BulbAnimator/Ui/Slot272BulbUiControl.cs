/*
 * Scene control for the flying bulb, loaded from the attributed scene resource. OnInitialize
 * fetches its anim and hide animations, which AnimAsync and HideAsync play under a token.
 * AnimLength exposes the anim duration in whole milliseconds for the mover.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot272.Battle.BulbAnimator.Ui
{
  [SceneResource("game272/slot/bottleFly.object")]
  public class Slot272BulbUiControl : UiControl
  {
    private AbstractIntervalAction _animAction;
    private AbstractIntervalAction _hideAction;

    /// <summary>
    /// Reads the action captured in OnInitialize, so it is only valid after initialization. The
    /// cast drops fractional milliseconds.
    /// </summary>
    public int AnimLength => (int)_animAction.DurationInMilliseconds;

    public Slot272BulbUiControl(AbstractNode rootNode)
      : base(rootNode)
    {
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();

      _animAction = _sceneObject.GetAnimation("anim");
      _hideAction = _sceneObject.GetAnimation("hide");
    }

    public Task AnimAsync(CancellationToken token)
    {
      return _sceneObject.StartActionAsync(_animAction, token);
    }

    public Task HideAsync(CancellationToken token)
    {
      return _sceneObject.StartActionAsync(_hideAction, token);
    }

    protected override void InitializeComponents()
    {
      base.InitializeComponents();
    }
  }
}
