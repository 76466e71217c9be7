/*
 * Shows a two-line share notification from a scene resource: the lookups bind the background and
 * both text nodes, and SetTexts posts a state event and fills the lines. The State constants name
 * the events callers pass in.
 */
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface {
  [SceneResource("Panels/Top/sceneShareNotification.object")]
  public class ShareToaster : UiControl {
    public static class State {
      internal static readonly string Show = "show";
      internal static readonly string End = "end";
      internal static readonly string Hide = "hide";
    }

    public ShareToaster(AbstractNode rootNode) : base(rootNode) {
    }

    /// <summary>
    /// The state event is posted before the texts change; null lines become empty strings, so the
    /// text nodes never receive null.
    /// </summary>
    public void SetTexts(string line0, string line1, string state) {
      _sceneObject.PostStateMachineEvent(state);
      _line0.TextRenderer.Text = line0 ?? string.Empty;
      _line1.TextRenderer.Text = line1 ?? string.Empty;
    }

    protected NinePatchNode _bg;
    protected BitmapTextNode _line0;
    protected BitmapTextNode _line1;

    protected override void InitializeComponents() {
      _bg = _sceneObject.FindById<NinePatchNode>("Bg");
      _line0 = _sceneObject.FindById<BitmapTextNode>("line0");
      _line1 = _sceneObject.FindById<BitmapTextNode>("line1");
      base.InitializeComponents();
    }
  }
}
