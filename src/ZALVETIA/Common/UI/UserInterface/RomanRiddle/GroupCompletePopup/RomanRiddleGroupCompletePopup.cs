/*
 * A reward popup for a completed group that shows the prize, the group name in two places and a
 * collected-items text. Clicking the collect button plays the coin blast, then hides the content,
 * then closes the popup. InitializeComponents resolves every node field by id from the scene
 * object before calling the base. OnInitialize then wires the click handler, so the fields must
 * already be set when it runs. The remaining public methods each push a single named event into
 * one node's state machine without waiting for it.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using ButtonNode = Monosyne.Scene.V3.Widgets.ButtonNode;

namespace ZALVETIA.Common.UI.UserInterface.RomanRiddle.GroupCompletePopup
{
  /// <summary>
  /// The popup is bound to this scene object, and every id looked up in InitializeComponents must
  /// exist inside it.
  /// </summary>
  [SceneResource("RomanRiddle/CompletedGroupPopup/scene.object")]
  public class RomanRiddleGroupCompletePopup : PopupV3Layout<Unit>
  {
    protected ControlNode _content;
    protected ButtonNode _collectPrizeBtn;
    protected BitmapTextNode _prize;
    protected RenderStatesNode _nameOfGodContainer;
    protected ColorCorrectionNode _setImageHolder;
    protected MultilineBitmapTextNode _setNameTxt;
    protected BitmapTextNode _setQuantityTxt;
    protected MultilineBitmapTextNode _setProgressTxt;
    protected ControlNode _coinBlast;
    protected BitmapTextNode _setName;

    /// <summary>
    /// Exposes the color-correction node typed only as a ContainerNode, so callers can place the
    /// group image into it without reaching the private field.
    /// </summary>
    public ContainerNode SetImageHolder => _setImageHolder;
    public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.Vertical;

    public RomanRiddleGroupCompletePopup(ContainerNode node) : base(node)
    {
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();

      // This relies on _collectPrizeBtn having been resolved by InitializeComponents; if it is
      // still null, this subscription throws.
      _collectPrizeBtn.Clicked += CollectPrizeBtnOnClicked;
    }

    /// <summary>
    /// The steps are awaited in sequence, so the content is hidden only after the coin-blast
    /// posting completes, and Close runs only after both. Being async void, any exception from
    /// either await escapes to the synchronization context rather than to the click source.
    /// </summary>
    private async void CollectPrizeBtnOnClicked()
    {
      await _coinBlast.PostStateMachineEventAsync("anim");

      await _content.PostStateMachineEventAsync("hide");

      Close();
    }

    public void SetGroupReward(double reward)
    {
      // The reward is formatted by the Monosyne extension, and the text node keeps whatever string
      // results.
      _prize.TextRenderer.Text = reward.ToCommaSeparatedString();
    }

    public void SetGroupName(string groupName)
    {
      // This writes to the name node inside the nameOfGodContainer, not to the text under the
      // image that SetGroupNameUnderImage fills.
      _setName.TextRenderer.Text = groupName;
    }

    public void SetGroupNameUnderImage(string groupName)
    {
      _setNameTxt.TextRenderer.Text = groupName;
    }

    public void SetGroupCollectedItems(string collectedItemsText)
    {
      _setProgressTxt.TextRenderer.Text = collectedItemsText;
    }

    public void Content_Show()
    {
      // SendEvent returns without awaiting the transition, unlike the awaited posting used in the
      // click handler.
      _content.StateMachine.SendEvent("show");
    }

    public void Content_Hide()
    {
      _content.StateMachine.SendEvent("hide");
    }

    public void CollectPrizeBtn_NoSoundHover()
    {
      _collectPrizeBtn.StateMachine.SendEvent("noSoundHover");
    }

    public void CollectPrizeBtn_YesSoundHover()
    {
      _collectPrizeBtn.StateMachine.SendEvent("yesSoundHover");
    }

    public void CollectPrizeBtn_Up()
    {
      _collectPrizeBtn.StateMachine.SendEvent("up");
    }

    public void CoinBlast_Default()
    {
      _coinBlast.StateMachine.SendEvent("default");
    }

    public void CoinBlast_Anim()
    {
      _coinBlast.StateMachine.SendEvent("anim");
    }

    #region States

    /// <summary>
    /// These constants duplicate the literal event strings used above, so renaming a state means
    /// changing both places.
    /// </summary>
    public static class States
    {
      public const string Show = "show";
      public const string Hide = "hide";
      public const string NoSoundHover = "noSoundHover";
      public const string YesSoundHover = "yesSoundHover";
      public const string Up = "up";
      public const string Default = "default";
      public const string Anim = "anim";
    }

    #endregion

    protected override void InitializeComponents()
    {
      // Only the content node is searched from the scene root, and every later lookup searches
      // under a node resolved earlier. The lookups therefore cannot be reordered freely.
      _content = _sceneObject.FindById<ControlNode>("content");
      _collectPrizeBtn = _content.FindById<ButtonNode>("collectPrizeBtn");
      _prize = _content.FindById<BitmapTextNode>("prize");
      _nameOfGodContainer = _content.FindById<RenderStatesNode>("nameOfGodContainer");
      _setImageHolder = _content.FindById<ColorCorrectionNode>("setImageHolder");
      _setNameTxt = _content.FindById<MultilineBitmapTextNode>("setNameTxt");
      _setQuantityTxt = _content.FindById<BitmapTextNode>("setQuantityTxt");
      _setProgressTxt = _content.FindById<MultilineBitmapTextNode>("setProgressTxt");
      _coinBlast = _content.FindById<ControlNode>("coinBlast");
      // The name text is nested under nameOfGodContainer, so that container must be resolved
      // first.
      _setName = _nameOfGodContainer.FindById<BitmapTextNode>("setName");

      // The base is called only after all fields are assigned.
      base.InitializeComponents();
    }
  }
}
