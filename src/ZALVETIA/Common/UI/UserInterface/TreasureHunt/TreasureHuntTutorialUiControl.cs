/*
 * Tutorial popup with no result value that shows the content for the given treasure hunt game type
 * by sending trail or boss to the gameType node's state machine. InitializeComponents walks down
 * through tutorialPopup, contentScale, gameType and then CloseBtn, each found inside the one
 * before. For this reason the order of those lookups matters.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.TreasureHunt;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt
{
  [SceneResource("TreasureHunt/Tutorial/scene.object")]
  public class TreasureHuntTutorialUiControl : PopupV3Layout<Unit>
  {
    protected ProjectionBoundsNode _tutorialPopup;
    protected BoundsLayoutElementNode _contentScale;
    protected ControlNode _gameType;
    protected ButtonNode _closeBtn;

    public TreasureHuntTutorialUiControl(ContainerNode node) : base(node)
    {
    }

    /// <summary>
    /// Only Boss and Trail are handled. Any other value sends nothing, and default is sent only
    /// through GameType_Default.
    /// </summary>
    public void PostInitialize(TreasureHuntGameType gameType)
    {
      switch (gameType)
      {
        case TreasureHuntGameType.Boss:
          this.GameType_Boss();
          break;
        case TreasureHuntGameType.Trail:
          this.GameType_Trail();
          break;
      }
    }

    public void GameType_Default()
    {
      this._gameType.StateMachine.SendEvent("default");
    }

    public void GameType_Trail()
    {
      this._gameType.StateMachine.SendEvent("trail");
    }

    public void GameType_Boss()
    {
      this._gameType.StateMachine.SendEvent("boss");
    }

    /// <summary>
    /// Sends only the up state event to the close button. This method does not close the popup.
    /// </summary>
    public void CloseBtn_Up()
    {
      this._closeBtn.StateMachine.SendEvent("up");
    }

    protected override void InitializeComponents()
    {
      this._tutorialPopup = this._sceneObject.FindById<ProjectionBoundsNode>("tutorialPopup");
      this._contentScale = this._tutorialPopup.FindById<BoundsLayoutElementNode>("contentScale");
      this._gameType = this._contentScale.FindById<ControlNode>("gameType");
      this._closeBtn = this._gameType.FindById<ButtonNode>("CloseBtn");
      base.InitializeComponents();
    }

    /// <summary>
    /// Mirrors the event strings. The methods use literals.
    /// </summary>
    public static class States
    {
      public const string Default = "default";
      public const string Trail = "trail";
      public const string Boss = "boss";
      public const string Up = "up";
    }
  }
}
