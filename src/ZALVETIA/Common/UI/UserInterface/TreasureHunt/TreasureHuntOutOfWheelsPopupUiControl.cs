/*
 * Shows the out-of-wheels popup and closes it with a bool: true from the buy button, false from
 * the close button or the screen button. After construction, PostInitialize picks one of five
 * views from the popup type. The remaining public methods send named events to the popup, close
 * and buy button state machines. InitializeComponents resolves the popup node and then the buttons
 * inside it, so it must have run before OnInitialize wires the click handlers.
 */
using System;
using ZALVETIA.Common.UI.Model.TreasureHunt;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt
{
  [SceneResource("TreasureHunt/OutOfWheelsPopup/scene.object")]
  public class TreasureHuntOutOfWheelsPopupUiControl : PopupV3Layout<bool>
  {
    protected ControlNode _popUp;
    protected WidgetNode _fakeBtn;
    protected ButtonNode _screenBtn;
    protected ButtonNode _closeBtn;
    protected ButtonNode _buyBtn;

    public TreasureHuntOutOfWheelsPopupUiControl(ContainerNode node) : base(node)
    {
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      // Each handler closes with a fixed result, so the caller learns only whether buy was chosen,
      // not which of the other two buttons was used.
      this._buyBtn.Clicked += () => this.Close(true);
      this._closeBtn.Clicked += () => this.Close(false);
      this._screenBtn.Clicked += () => this.Close(false);
    }

    /// <summary>
    /// Types A to E map to view1 to view5. Any other enum value sends nothing and leaves the popup
    /// in its current state.
    /// </summary>
    public void PostInitialize(TreasureHuntOutOfWheelsPopupType popupType)
    {
      switch (popupType)
      {
        case TreasureHuntOutOfWheelsPopupType.OutOfWheelsPopupTypeA:
          this.PopUp_View1();
          break;
        case TreasureHuntOutOfWheelsPopupType.OutOfWheelsPopupTypeB:
          this.PopUp_View2();
          break;
        case TreasureHuntOutOfWheelsPopupType.OutOfWheelsPopupTypeC:
          this.PopUp_View3();
          break;
        case TreasureHuntOutOfWheelsPopupType.OutOfWheelsPopupTypeD:
          this.PopUp_View4();
          break;
        case TreasureHuntOutOfWheelsPopupType.OutOfWheelsPopupTypeE:
          this.PopUp_View5();
          break;
      }
    }

    /// <summary>
    /// PostInitialize does not call this, so default is sent only when a caller invokes it
    /// directly.
    /// </summary>
    public void PopUp_Default()
    {
      this._popUp.StateMachine.SendEvent("default");
    }

    public void PopUp_View1()
    {
      this._popUp.StateMachine.SendEvent("view1");
    }

    public void PopUp_View2()
    {
      this._popUp.StateMachine.SendEvent("view2");
    }

    public void PopUp_View3()
    {
      this._popUp.StateMachine.SendEvent("view3");
    }

    public void PopUp_View4()
    {
      this._popUp.StateMachine.SendEvent("view4");
    }

    public void PopUp_View5()
    {
      this._popUp.StateMachine.SendEvent("view5");
    }

    public void PopUp_Show()
    {
      this._popUp.StateMachine.SendEvent("show");
    }

    public void PopUp_Hide()
    {
      this._popUp.StateMachine.SendEvent("hide");
    }

    public void ScreenBtn_Up()
    {
      this._screenBtn.StateMachine.SendEvent("up");
    }

    public void CloseBtn_Up()
    {
      this._closeBtn.StateMachine.SendEvent("up");
    }

    /// <summary>
    /// The numbered up events are separate state machine events from up. These methods only send
    /// the event name, and the visual each one selects is not defined in this class.
    /// </summary>
    public void CloseBtn_Up1()
    {
      this._closeBtn.StateMachine.SendEvent("up1");
    }

    public void CloseBtn_Up2()
    {
      this._closeBtn.StateMachine.SendEvent("up2");
    }

    public void CloseBtn_Up3()
    {
      this._closeBtn.StateMachine.SendEvent("up3");
    }

    public void CloseBtn_Hide()
    {
      this._closeBtn.StateMachine.SendEvent("hide");
    }

    public void BuyBtn_Up()
    {
      this._buyBtn.StateMachine.SendEvent("up");
    }

    public void BuyBtn_Up1()
    {
      this._buyBtn.StateMachine.SendEvent("up1");
    }

    public void BuyBtn_Up2()
    {
      this._buyBtn.StateMachine.SendEvent("up2");
    }

    public void BuyBtn_Up3()
    {
      this._buyBtn.StateMachine.SendEvent("up3");
    }

    public void BuyBtn_Hide()
    {
      this._buyBtn.StateMachine.SendEvent("hide");
    }

    protected override void InitializeComponents()
    {
      this._popUp = this._sceneObject.FindById<ControlNode>("popUp");
      this._fakeBtn = this._popUp.FindById<WidgetNode>("fakeBtn");
      // The button ids are capitalized while popUp and fakeBtn are not. FindById is given these
      // exact strings, so the scene's ids must match them.
      this._screenBtn = this._popUp.FindById<ButtonNode>("ScreenBtn");
      this._closeBtn = this._popUp.FindById<ButtonNode>("CloseBtn");
      this._buyBtn = this._popUp.FindById<ButtonNode>("BuyBtn");
      base.InitializeComponents();
    }

    /// <summary>
    /// Mirrors the event strings. The methods send literals, so editing these constants changes
    /// nothing they send.
    /// </summary>
    public static class States
    {
      public const string Default = "default";
      public const string View1 = "view1";
      public const string View2 = "view2";
      public const string View3 = "view3";
      public const string View4 = "view4";
      public const string View5 = "view5";
      public const string Show = "show";
      public const string Hide = "hide";
      public const string Up = "up";
      public const string Up1 = "up1";
      public const string Up2 = "up2";
      public const string Up3 = "up3";
    }
  }
}
