/*
 * Hosts up to four offer controls in fixed holder slots and lets one slot be drawn above the
 * others. OnInitialize records each holder's starting draw order and sets a top value one above
 * the highest. SetOptionToTop restores every holder before raising the chosen one, so at most one
 * holder is raised at a time. Positions outside 0 to 3 are ignored, and disposing the popup also
 * disposes every control added to the holders.
 */
using System;
using System.Linq;
using MpaScenes = Slots.Common.MyPigmyAnimals.MpaSpecialBox.Resources;
using Monosyne.Sound;
using Slots.Common.Scene.Resources;
using Slots.Common.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Components;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Crafting.Popups {

  [SceneResourceAttribute("Crafting/PaymentPage/scene.object")]
  public class CraftingBoxPaymentPagePopup: PopupV3Layout<Monosyne.Unit> {
    /// <summary>
    /// Holder slots 0 to 3, which are the positions callers pass in.
    /// </summary>
    private ControlNode[] _contentHolders;
    /// <summary>
    /// Each holder's draw order at initialization, by slot, used to undo SetOptionToTop.
    /// </summary>
    private int[] _contentHolderDrawOrders;
    private int _topDrawOrder;

    #region Exported via Scene Manager
    protected BoundsLayoutElementNode _xBlastPopup;
    protected ControlNode _bgHolderStates;
    protected ButtonNode _closeBtn;
    protected ControlNode _contentHolder1;
    protected ControlNode _contentHolder2;
    protected ControlNode _contentHolder3;
    protected ControlNode _contentHolder4;
    protected ControlNode _popup_bounds;
    protected ContainerNode _bgHolder;
    protected SpriteNode _placeholder_close_up;
    protected SpriteNode _placeholder_close_down;

    #endregion

    /// <summary>
    /// Exposes the background holder so callers can put an image in it.
    /// </summary>
    public ContainerNode ImageContainer { get { return _bgHolder; } }

    public CraftingBoxPaymentPagePopup(ContainerNode node): base(node){}

    protected override void OnInitialize() {
      base.OnInitialize();
      // Set up content holders based on available holders
      _contentHolders = new ControlNode[] {
        _contentHolder1,
        _contentHolder2,
        _contentHolder3,
        _contentHolder4
      };

      // Store the base draw orders of the holders
      _contentHolderDrawOrders = new[] {
        _contentHolder1.DrawOrder,
        _contentHolder2.DrawOrder,
        _contentHolder3.DrawOrder,
        _contentHolder4.DrawOrder
      };

      // Set the top draw order all the way at the top
      _topDrawOrder = _contentHolderDrawOrders.Max() + 1;
    }

    /// <summary>
    /// The popup takes ownership of the offer, because Dispose disposes everything in the holders.
    /// </summary>
    public void AddCraftingBoxOffer(UiControl boxOffer, int position) {
      if(!HolderIndexExists(position)) {
        return;
      }
      _contentHolders[position].AddChild(boxOffer);
    }
    
    /// <summary>
    /// For example, with starting orders 3, 5, 4 and 2 the top value is 6. SetOptionToTop(2)
    /// restores all four holders and then gives the third holder 6.
    /// </summary>
    public void SetOptionToTop(int position) {
      if(!HolderIndexExists(position)) {
        return;
      }

      ResetDrawOrders();

      _contentHolders[position].DrawOrder = _topDrawOrder;
    }

    private bool HolderIndexExists(int index) {
      return (index >= 0 && index < _contentHolders.Length);
    }
    private void ResetDrawOrders() {
      _contentHolders.ForEach((h, i) => {
        h.DrawOrder = _contentHolderDrawOrders[i];
      });
    }

    /// <summary>
    /// Holder children are disposed before the base class is disposed.
    /// </summary>
    protected override void Dispose(Boolean disposing) {
      foreach(var c in _contentHolders) {
        c.RemoveAllChildren(ComponentRemoveMode.Dispose);
      }
      base.Dispose(disposing);
    }

   
    public void CloseBtn_Up() => _closeBtn.StateMachine.SendEvent(States.Up);

    public static class States {
      public const String Up = "up";
    }
    #region Exported via Scene Manager

    /// <summary>
    /// Every node is searched under _xBlastPopup or under a child of it, so _xBlastPopup must be
    /// found first.
    /// </summary>
    protected override void InitializeComponents() {
      _xBlastPopup = _sceneObject.FindById<BoundsLayoutElementNode>("xBlastPopup");
      _bgHolderStates = _xBlastPopup.FindById<ControlNode>("bgHolderStates");
      _closeBtn = _xBlastPopup.FindById<ButtonNode>("CloseBtn");
      _contentHolder1 = _xBlastPopup.FindById<ControlNode>("contentHolder1");
      _contentHolder2 = _xBlastPopup.FindById<ControlNode>("contentHolder2");
      _contentHolder3 = _xBlastPopup.FindById<ControlNode>("contentHolder3");
      _contentHolder4 = _xBlastPopup.FindById<ControlNode>("contentHolder4");
      _popup_bounds = _xBlastPopup.FindById<ControlNode>("popup_bounds");
      _bgHolder = _bgHolderStates.FindById<ContainerNode>("bgHolder");
      _placeholder_close_up = _closeBtn.FindById<SpriteNode>("placeholder_close_up");
      _placeholder_close_down = _closeBtn.FindById<SpriteNode>("placeholder_close_down");
      base.InitializeComponents();
    }
    #endregion
  }
}
