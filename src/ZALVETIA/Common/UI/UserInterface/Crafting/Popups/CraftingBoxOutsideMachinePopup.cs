/*
 * Shows a crafting box popup: it picks the box artwork, title, source label and resource-slot
 * animation by sending named string events to state machines on scene nodes. InitializeComponents
 * finds every node by id, and OnInitialize then wires the buttons and gathers the ten resource
 * slots into Resources, so the fields must be found before OnInitialize runs. Callers set the box
 * type, description, source and resource count in any order, except that SetBoxSource can change
 * what the go-to button does. The arrow buttons only raise NavigationButtonClicked with +1 or -1
 * and leave paging to the subscriber. The go-to button closes the popup with the current close
 * action.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.UI.Sequence;
using ZALVETIA.Common.UI.UserInterface.SceneGraphComponents.Labels;
using RcCrafting = Slots.Common.MyPigmyAnimals.MpaSpecialBox.Resources;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using Slots.Common.Utils;
using Bootstrap = Slots.Common.Utils.MoreLinqEnumerableExt;
using Monosyne.Sound;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Crafting;
using Slots.Common.API.Model.Crafting;
using ZALVETIA.Common.UI.Controllers;
namespace ZALVETIA.Common.UI.UserInterface.Crafting.Popups {
  /// <summary>
  /// The scene is loaded from the path in this attribute, and every id looked up in
  /// InitializeComponents must exist in that scene.
  /// </summary>
  [SceneResourceAttribute("Crafting/BoxPopup/scene.object")]
  public class CraftingBoxOutsideMachinePopup: PopupV3Layout<CraftingBoxCloseAction> {
    /// <summary>
    /// The result passed to Close when the go-to button is clicked. OnInitialize sets it to
    /// OpenCraftingMainPage, and only SetStatesForWalkthrough changes it, to WalkthroughCollect.
    /// Nothing in this class sets it back afterwards.
    /// </summary>
    private CraftingBoxCloseAction _closeAction;
    #region Exported via Scene Manager
    /// <summary>
    /// These nodes are assigned in InitializeComponents. The ControlNode ones hold state machines
    /// that the public one-line methods below drive with events from States.
    /// </summary>
    protected ControlNode _boxType;
    protected ControlNode _resources;
    protected RenderStatesNode _boxName;
    protected ControlNode _sourceStates;
    protected ControlNode _arrowsStates;
    protected ButtonNode _goToButton;
    protected ControlNode _closeButtonStates;
    protected ControlNode _popUpSoundStates;
    protected ControlNode _ingredientsRotationSoundStates;
    protected BitmapTextNode _animationResourceCountTxt;
    protected ContainerNode _box;
    /// <summary>
    /// Slots 1 to 5 are ColorCorrectionNode and slots 6 to 10 are RenderStatesNode. Both kinds are
    /// stored in the List of ContainerNode, so both types must derive from ContainerNode.
    /// </summary>
    protected ColorCorrectionNode _resource1;
    protected ColorCorrectionNode _resource2;
    protected ColorCorrectionNode _resource3;
    protected ColorCorrectionNode _resource4;
    protected ColorCorrectionNode _resource5;
    protected RenderStatesNode _resource6;
    protected RenderStatesNode _resource7;
    protected RenderStatesNode _resource8;
    protected RenderStatesNode _resource9;
    protected RenderStatesNode _resource10;
    protected BitmapTextNode _boxNameText;
    protected BitmapTextNode _sourceTxt;
    protected ButtonNode _arrowLeft;
    protected ButtonNode _arrowRight;
    protected ControlNode _btnUpStates;
    protected ControlNode _btnDownStates;
    protected ControlNode _btnHoverStates;
    protected ButtonNode _closeBtn;
    #endregion

    /// <summary>
    /// Filled in slot order resource1 to resource10, so index 0 is resource1. It is null until
    /// OnInitialize runs, and its public setter lets callers replace it.
    /// </summary>
    public List<ContainerNode> Resources { get; set; }

    /// <summary>
    /// The argument is a direction: +1 from the right arrow and -1 from the left arrow. If no
    /// handler is subscribed, a click does nothing.
    /// </summary>
    public event Action<int> NavigationButtonClicked;

    public CraftingBoxOutsideMachinePopup(ContainerNode node): base(node) { }

    protected override void OnInitialize() {
      base.OnInitialize();
      // Only the go-to button closes the popup here. The arrows just report a direction.
      _goToButton.Clicked += OnCloseBtnClicked;
      _arrowLeft.Clicked += OnLeftBtnClicked;
      _arrowRight.Clicked += OnRightBtnClicked;
      // Resets the close action on every initialization, so a walkthrough setting from earlier
      // does not carry over.
      _closeAction = CraftingBoxCloseAction.OpenCraftingMainPage;
      Resources = new List<ContainerNode> {
        _resource1,
        _resource2,
        _resource3,
        _resource4,
        _resource5,
        _resource6,
        _resource7,
        _resource8,
        _resource9,
        _resource10
      };
    }

    private void OnRightBtnClicked() => NavigationButtonClicked?.Invoke(1);

    private void OnLeftBtnClicked() => NavigationButtonClicked?.Invoke(-1);

    private void OnCloseBtnClicked() => Close(_closeAction);

    /// <summary>
    /// Maps each box type to one artwork event on _boxType. Each enum value has its own case, and
    /// the popup always shows some box.
    /// </summary>
    public void SetBoxReward(CraftingBoxTypes boxType) {
      switch (boxType) {
        case CraftingBoxTypes.Small:
          BoxType_Small();
          break;

        case CraftingBoxTypes.Large:
          BoxType_Large();
          break;

        case CraftingBoxTypes.Chunky:
          BoxType_Chunky();
          break;

        case CraftingBoxTypes.Jumbo:
          BoxType_Jumbo();
          break;

        case CraftingBoxTypes.Supreme:
          BoxType_Supreme();
          break;

        case CraftingBoxTypes.Ultimate:
          BoxType_Ultimate();
          break;

        case CraftingBoxTypes.Luxe:
          BoxType_Luxe();
          break;

        case CraftingBoxTypes.Deluxe:
          BoxType_Deluxe();
          break;

        case CraftingBoxTypes.Special:
          BoxType_Special();
          break;

        case CraftingBoxTypes.Christmas:
          BoxType_Christmas();
          break;

        case CraftingBoxTypes.ThanksGiving:
          BoxType_Thanksgiving();
          break;

        case CraftingBoxTypes.Memorial:
          BoxType_Memorial();
          break;

        case CraftingBoxTypes.Sweet:
          BoxType_Sweet();
          break;

        case CraftingBoxTypes.Black:
          BoxType_Black();
          break;
        
        case CraftingBoxTypes.Elite:
          BoxType_Elite();
          break;
        case CraftingBoxTypes.Crave:
          BoxType_Crave();
          break;
        // Any value not listed above, such as a new enum member, falls back to the Small artwork.
        default:
          BoxType_Small();
          break;
      }
    }

    /// <summary>
    /// ToUpper uses the current culture. A null description throws a NullReferenceException before
    /// any text is set.
    /// </summary>
    public void SetBoxDescription(String boxDescription) {
      _boxNameText.TextRenderer.Text = boxDescription.ToUpper();
    }

    /// <summary>
    /// Hides the source row and the close button, switches all three skins of the go-to button to
    /// the collect look, and makes the go-to button close with WalkthroughCollect. The three skin
    /// states are set together so the up, down and hover looks match.
    /// </summary>
    private void SetStatesForWalkthrough() {
      SourceStates_Hide();
      CloseButtonStates_Hide();
      BtnDownStates_Collect();
      BtnUpStates_Collect();
      BtnHoverStates_Collect();
      _closeAction = CraftingBoxCloseAction.WalkthroughCollect;
    }
    /// <summary>
    /// Shows the source row first. Each case then either sets the label or hides the row again, so
    /// the final visibility depends on the trigger.
    /// </summary>
    public void SetBoxSource(CraftingTriggerType triggerType) {
      SourceStates_Show();
      switch (triggerType) {
        case CraftingTriggerType.StoreOffer:
          _sourceTxt.TextRenderer.Text = "PAYMENT";
          break;
        case CraftingTriggerType.SuccessfulChallenge:
        case CraftingTriggerType.StarOverlaySuccessfulChallenge:
        case CraftingTriggerType.StarOverlayCollect:
        case CraftingTriggerType.XBlastCompleted:
        case CraftingTriggerType.XBlastContinue:
          _sourceTxt.TextRenderer.Text = "CHALLENGE";
          break;
        case CraftingTriggerType.RewardedAd:
          _sourceTxt.TextRenderer.Text = "VIDEO ADS";
          break;
        case CraftingTriggerType.PaddysTreasure:
          _sourceTxt.TextRenderer.Text = "PADDY'S TREASURE";
          break;
        case CraftingTriggerType.DailyQuestComplete:
          _sourceTxt.TextRenderer.Text = "DAILY QUEST";
          break;
        case CraftingTriggerType.ChasePrize:
          _sourceTxt.TextRenderer.Text = "CHASE";
          break;
        // Light bar cards hide the source row without setting text, so any earlier label stays on
        // the hidden node.
        case CraftingTriggerType.LightBarCard:
          SourceStates_Hide();
          break;
        // The label is set before SetStatesForWalkthrough hides the source row. A walkthrough box
        // therefore ends with the row hidden and the go-to button set to collect.
        case CraftingTriggerType.Walkthrough:
          _sourceTxt.TextRenderer.Text = "WALKTHROUGH";
          SetStatesForWalkthrough();
          break;
        // Any trigger not listed above, including new enum members, hides the source row.
        default:
          SourceStates_Hide();
          break;
      }
    }

    /// <summary>
    /// The state picks the animation direction: Previous plays the Right variants, Next plays the
    /// Left variants, and any other state plays the In variants. A count of 1 to 4 picks the
    /// matching variant, and every other count picks Five. For example, count 3 with Next sends
    /// threeLeft.
    /// </summary>
    public void SetResourcesCount(int count, BoxPopupState state) {
      switch (state) {
        case BoxPopupState.Previous:
          switch (count) {
            case 1:
              Resources_OneRight();
              break;
            case 2:
              Resources_TwoRight();
              break;
            case 3:
              Resources_ThreeRight();
              break;
            case 4:
              Resources_FourRight();
              break;
            // Zero uses the five-slot animation but leaves the arrows alone.
            case 0:
              Resources_FiveRight();
              break;
            // Counts above 4, and negative counts, also show the arrows. For example, count 7 with
            // Previous sends fiveRight and then shows the arrows. Nothing in this method hides
            // them again. Only ArrowsStates_Default does that.
            default:
              Resources_FiveRight();
              ArrowsStates_Show();
              break;
          }
          break;
        case BoxPopupState.Next:
          switch (count) {
            case 1:
              Resources_OneLeft();
              break;
            case 2:
              Resources_TwoLeft();
              break;
            case 3:
              Resources_ThreeLeft();
              break;
            case 4:
              Resources_FourLeft();
              break;
            case 0:
              Resources_FiveLeft();
              break;
            default:
              Resources_FiveLeft();
              ArrowsStates_Show();
              break;
          }
          break;
        default:
          switch (count) {
            case 1:
              Resources_OneIn();
              break;
            case 2:
              Resources_TwoIn();
              break;
            case 3:
              Resources_ThreeIn();
              break;
            case 4:
              Resources_FourIn();
              break;
            case 0:
              Resources_FiveIn();
              break;
            default:
              Resources_FiveIn();
              ArrowsStates_Show();
              break;
          }
          break;
      }
    }

    /// <summary>
    /// Writes the number with int.ToString, which uses the current culture's format.
    /// </summary>
    public void SetResourcesTotalAmount(int amount) => _animationResourceCountTxt.TextRenderer.Text = amount.ToString();

    /// <summary>
    /// Each BoxType method sends a single event to _boxType. The matching state name must exist in
    /// the scene's box state machine.
    /// </summary>
    public void BoxType_Small() => _boxType.StateMachine.SendEvent(States.Small);
    public void BoxType_Large() => _boxType.StateMachine.SendEvent(States.Large);
    public void BoxType_Chunky() => _boxType.StateMachine.SendEvent(States.Chunky);
    public void BoxType_Jumbo() => _boxType.StateMachine.SendEvent(States.Jumbo);
    public void BoxType_Supreme() => _boxType.StateMachine.SendEvent(States.Supreme);
    public void BoxType_Ultimate() => _boxType.StateMachine.SendEvent(States.Ultimate);
    public void BoxType_Luxe() => _boxType.StateMachine.SendEvent(States.Luxe);
    public void BoxType_Deluxe() => _boxType.StateMachine.SendEvent(States.Deluxe);
    public void BoxType_Special() => _boxType.StateMachine.SendEvent(States.Special);
    public void BoxType_Christmas() => _boxType.StateMachine.SendEvent(States.Christmas);
    public void BoxType_Thanksgiving() => _boxType.StateMachine.SendEvent(States.Thanksgiving);
    public void BoxType_Sweet() => _boxType.StateMachine.SendEvent(States.Sweet);
    public void BoxType_Black() => _boxType.StateMachine.SendEvent(States.Black);
    public void BoxType_Elite() => _boxType.StateMachine.SendEvent(States.Elite);
    public void BoxType_Memorial() => _boxType.StateMachine.SendEvent(States.Memorial);
    public void BoxType_Crave() => _boxType.StateMachine.SendEvent(States.Crave);

    /// <summary>
    /// The resource-slot animations come in In, Left and Right variants for one to five slots.
    /// SetResourcesCount is the only caller in this class.
    /// </summary>
    public void Resources_OneIn() => _resources.StateMachine.SendEvent(States.OneIn);
    public void Resources_TwoIn() => _resources.StateMachine.SendEvent(States.TwoIn);
    public void Resources_ThreeIn() => _resources.StateMachine.SendEvent(States.ThreeIn);
    public void Resources_FourIn() => _resources.StateMachine.SendEvent(States.FourIn);
    public void Resources_FiveIn() => _resources.StateMachine.SendEvent(States.FiveIn);
    public void Resources_OneLeft() => _resources.StateMachine.SendEvent(States.OneLeft);
    public void Resources_TwoLeft() => _resources.StateMachine.SendEvent(States.TwoLeft);
    public void Resources_ThreeLeft() => _resources.StateMachine.SendEvent(States.ThreeLeft);
    public void Resources_FourLeft() => _resources.StateMachine.SendEvent(States.FourLeft);
    public void Resources_FiveLeft() => _resources.StateMachine.SendEvent(States.FiveLeft);
    public void Resources_OneRight() => _resources.StateMachine.SendEvent(States.OneRight);
    public void Resources_TwoRight() => _resources.StateMachine.SendEvent(States.TwoRight);
    public void Resources_ThreeRight() => _resources.StateMachine.SendEvent(States.ThreeRight);
    public void Resources_FourRight() => _resources.StateMachine.SendEvent(States.FourRight);
    public void Resources_FiveRight() => _resources.StateMachine.SendEvent(States.FiveRight);

    public void SourceStates_Show() => _sourceStates.StateMachine.SendEvent(States.Show);
    public void SourceStates_Hide() => _sourceStates.StateMachine.SendEvent(States.Hide);

    /// <summary>
    /// The only method here that reverses ArrowsStates_Show.
    /// </summary>
    public void ArrowsStates_Default() => _arrowsStates.StateMachine.SendEvent(States.Default);
    public void ArrowsStates_Show() => _arrowsStates.StateMachine.SendEvent(States.Show);

    public void ArrowLeft_Up() => _arrowLeft.StateMachine.SendEvent(States.Up);
    public void ArrowLeft_Disabled() => _arrowLeft.StateMachine.SendEvent(States.Disabled);

    public void ArrowRight_Up() => _arrowRight.StateMachine.SendEvent(States.Up);
    public void ArrowRight_Disabled() => _arrowRight.StateMachine.SendEvent(States.Disabled);


    public void GoToButton_Up() => _goToButton.StateMachine.SendEvent(States.Up);

    /// <summary>
    /// The up, down and hover skins of the go-to button are three separate nodes. Changing only one
    /// leaves the others in their previous look.
    /// </summary>
    public void BtnUpStates_GotoTrucks() => _btnUpStates.StateMachine.SendEvent(States.GotoTrucks);
    public void BtnUpStates_Collect() => _btnUpStates.StateMachine.SendEvent(States.Collect);

    public void BtnDownStates_GotoTrucks() => _btnDownStates.StateMachine.SendEvent(States.GotoTrucks);
    public void BtnDownStates_Collect() => _btnDownStates.StateMachine.SendEvent(States.Collect);

    public void BtnHoverStates_GotoTrucks() => _btnHoverStates.StateMachine.SendEvent(States.GotoTrucks);
    public void BtnHoverStates_Collect() => _btnHoverStates.StateMachine.SendEvent(States.Collect);

    public void CloseButtonStates_Show() => _closeButtonStates.StateMachine.SendEvent(States.Show);
    public void CloseButtonStates_Hide() => _closeButtonStates.StateMachine.SendEvent(States.Hide);
    public void CloseBtn_Up() => _closeBtn.StateMachine.SendEvent(States.Up);

    /// <summary>
    /// The sound state nodes are driven only through these public methods. No code in this class
    /// calls them.
    /// </summary>
    public void PopUpSoundStates_On() => _popUpSoundStates.StateMachine.SendEvent(States.On);
    public void PopUpSoundStates_Default() => _popUpSoundStates.StateMachine.SendEvent(States.Default);

    public void IngredientsRotationSoundStates_Default() => _ingredientsRotationSoundStates.StateMachine.SendEvent(States.Default);
    public void IngredientsRotationSoundStates_On() => _ingredientsRotationSoundStates.StateMachine.SendEvent(States.On);

    /// <summary>
    /// Event names sent to the scene state machines. Several names, such as show, default and up,
    /// are shared by more than one node, and each must match a state name defined in the scene.
    /// </summary>
    public static class States {
      public const String Small = "small";
      public const String Large = "large";
      public const String Chunky = "chunky";
      public const String Jumbo = "jumbo";
      public const String Supreme = "supreme";
      public const String Ultimate = "ultimate";
      public const String Luxe = "luxe";
      public const String Deluxe = "deluxe";
      public const String Special = "special";
      public const String Christmas = "christmas";
      public const String Thanksgiving = "thanksgiving";
      public const String Sweet = "sweet";
      public const String Black = "black";
      public const String Elite = "elite";
      public const String Memorial = "memorial";
      public const String Crave = "crave";
      public const String OneIn = "oneIn";
      public const String TwoIn = "twoIn";
      public const String ThreeIn = "threeIn";
      public const String FourIn = "fourIn";
      public const String FiveIn = "fiveIn";
      public const String OneLeft = "oneLeft";
      public const String TwoLeft = "twoLeft";
      public const String ThreeLeft = "threeLeft";
      public const String FourLeft = "fourLeft";
      public const String FiveLeft = "fiveLeft";
      public const String OneRight = "oneRight";
      public const String TwoRight = "twoRight";
      public const String ThreeRight = "threeRight";
      public const String FourRight = "fourRight";
      public const String FiveRight = "fiveRight";
      public const String Show = "show";
      public const String Hide = "hide";
      public const String Default = "default";
      public const String Up = "up";
      public const String Disabled = "disabled";
      public const String GotoTrucks = "gotoTrucks";
      public const String Collect = "collect";
      public const String On = "on";
    }
    #region Exported via Scene Manager

    /// <summary>
    /// Top-level nodes come from _sceneObject, and nested nodes are searched inside their parent
    /// fields. Each parent must therefore be assigned before its children, as in the order here.
    /// </summary>
    protected override void InitializeComponents() {
      _boxType = _sceneObject.FindById<ControlNode>("boxType");
      _resources = _sceneObject.FindById<ControlNode>("resources");
      _boxName = _sceneObject.FindById<RenderStatesNode>("boxName");
      _sourceStates = _sceneObject.FindById<ControlNode>("sourceStates");
      _arrowsStates = _sceneObject.FindById<ControlNode>("arrowsStates");
      _goToButton = _sceneObject.FindById<ButtonNode>("goToButton");
      _closeButtonStates = _sceneObject.FindById<ControlNode>("closeButtonStates");
      _popUpSoundStates = _sceneObject.FindById<ControlNode>("popUpSoundStates");
      _ingredientsRotationSoundStates = _sceneObject.FindById<ControlNode>("ingredientsRotationSoundStates");
      _animationResourceCountTxt = _sceneObject.FindById<BitmapTextNode>("animationResourceCountTxt");
      // The box node is searched under _boxType, not the whole scene.
      _box = _boxType.FindById<ContainerNode>("box");
      _resource1 = _resources.FindById<ColorCorrectionNode>("resource1");
      _resource2 = _resources.FindById<ColorCorrectionNode>("resource2");
      _resource3 = _resources.FindById<ColorCorrectionNode>("resource3");
      _resource4 = _resources.FindById<ColorCorrectionNode>("resource4");
      _resource5 = _resources.FindById<ColorCorrectionNode>("resource5");
      _resource6 = _resources.FindById<RenderStatesNode>("resource6");
      _resource7 = _resources.FindById<RenderStatesNode>("resource7");
      _resource8 = _resources.FindById<RenderStatesNode>("resource8");
      _resource9 = _resources.FindById<RenderStatesNode>("resource9");
      _resource10 = _resources.FindById<RenderStatesNode>("resource10");
      _boxNameText = _boxName.FindById<BitmapTextNode>("boxNameText");
      _sourceTxt = _sourceStates.FindById<BitmapTextNode>("sourceTxt");
      _arrowLeft = _arrowsStates.FindById<ButtonNode>("arrowLeft");
      _arrowRight = _arrowsStates.FindById<ButtonNode>("arrowRight");
      _btnUpStates = _goToButton.FindById<ControlNode>("btnUpStates");
      _btnDownStates = _goToButton.FindById<ControlNode>("btnDownStates");
      _btnHoverStates = _goToButton.FindById<ControlNode>("btnHoverStates");
      // The close button's id is capitalised, unlike the other ids.
      _closeBtn = _closeButtonStates.FindById<ButtonNode>("CloseBtn");
      // Runs the base initialization only after all the fields here are assigned.
      base.InitializeComponents();
    }
    #endregion
  }
}
