/*
 * Drives a picker popup with a set-picking stage and an item-picking stage, switching between them
 * by sending events to the popupStates state machine. Button clicks are passed on as
 * SelectSetButtonClicked, SelectItemButtonClicked and BackButtonClicked for outside code to
 * handle. Outside code in turn calls the Show, Enable, Disable and ChangeSelectItemButtonState
 * methods to move the popup and its buttons between states. SetsHolder, CardLayoutHolder and
 * BackgroundHolder expose containers into which other code places set entries, a card layout and a
 * background. Nodes are resolved in InitializeComponents and must exist before OnInitialize
 * subscribes to them.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using System;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SetPicker;
using ZALVETIA.Common.UI.UserInterface.Odysseus.GroupPages;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.V3.Many;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.SetPicker;


[DynamicSceneResource("{Odysseus}/SetPicker/setPickerPopup.object")]
public class AlbumDynamicItemPickerPopup : PopupV3Layout<Monosyne.Unit>
{
    public static class States
    {
        public const string SetPicker = "setPicker";
        public const string ItemPicker = "itemPicker";
        public const string ReturnToSet = "returnToSet";
        public const string Up = "up";
        public const string Dis = "dis";
    }

    protected ControlNode _popupStates;
    protected ContainerNode _bgHolder;
    protected RenderStatesNode _groupBox;
    protected ButtonNode _selectBtn;
    protected RenderStatesNode _itemBox;
    protected MultilineBitmapTextNode _groupName;
    protected ButtonNode _arrowBtn;
    protected ButtonNode _selectItemBtn;
    protected LinearLayoutGroupNode _setPlaceholder;
    protected ContainerNode _cardLayoutTemplateHolder;

    public ContainerNode CardLayoutHolder => _cardLayoutTemplateHolder;

    public LinearLayoutGroupNode SetsHolder => _setPlaceholder;

    public ContainerNode BackgroundHolder => _bgHolder;
    public event Action? SelectSetButtonClicked;
    public event Action? BackButtonClicked;
    public event Action? SelectItemButtonClicked;

    public AlbumDynamicItemPickerPopup(ContainerNode node) : base(node)
    { }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        _selectBtn.Clicked += () => SelectSetButtonClicked?.Invoke();
        _selectItemBtn.Clicked += () => SelectItemButtonClicked?.Invoke();
        _arrowBtn.Clicked += () => BackButtonClicked?.Invoke();
        // The select button starts in its dis state and stays there until EnableSelectButton sends
        // up.
        DisableSelectButton();
    }

    /// <summary>
    /// A null control is ignored; a non-null one is added as a child on each call, and nothing
    /// added earlier is removed here.
    /// </summary>
    public void SetCardLayoutTemplate(DynamicGroupPageUiControl? pageUiControl)
    {
        if (pageUiControl is not null)
            _cardLayoutTemplateHolder.AddChild(pageUiControl);
    }

    private void SetGroupName(string setName)
    {
        _groupName.TextRenderer.Text = setName;
    }

    /// <summary>
    /// Sends returnToSet rather than setPicker, so the state machine's returnToSet transition is
    /// what brings the set stage back; PopupStates_SetPicker is the method that sends setPicker.
    /// </summary>
    public void ShowSetPickerState()
    {
        PopupStates_ReturnToSet();
    }

    public void EnableSelectButton()
    {
        SelectBtn_Up();
    }

    public void DisableSelectButton()
    {
        SelectBtn_Dis();
    }

    /// <summary>
    /// Switches to the item stage first and then writes setName into the groupName text node.
    /// </summary>
    public void ShowItemPickerState(string setName)
    {
        PopupStates_ItemPicker();
        SetGroupName(setName);
    }

    /// <summary>
    /// Maps true to the up event and false to dis; for example, ChangeSelectItemButtonState(false)
    /// sends dis to the select-item button.
    /// </summary>
    public void ChangeSelectItemButtonState(bool isActive)
    {
        if (isActive)
            SelectItemBtn_Up();
        else
            SelectItemBtn_Dis();
    }

    public void PopupStates_SetPicker()
    {
        _popupStates.StateMachine.SendEvent("setPicker");
    }
    public void PopupStates_ItemPicker()
    {
        _popupStates.StateMachine.SendEvent("itemPicker");
    }
    public void PopupStates_ReturnToSet()
    {
        _popupStates.StateMachine.SendEvent("returnToSet");
    }
    public void SelectBtn_Up()
    {
        _selectBtn.StateMachine.SendEvent("up");
    }
    public void SelectBtn_Dis()
    {
        _selectBtn.StateMachine.SendEvent("dis");
    }
    public void ArrowBtn_Up()
    {
        _arrowBtn.StateMachine.SendEvent("up");
    }
    public void SelectItemBtn_Up()
    {
        _selectItemBtn.StateMachine.SendEvent("up");
    }
    public void SelectItemBtn_Dis()
    {
        _selectItemBtn.StateMachine.SendEvent("dis");
    }
    protected override void InitializeComponents()
    {
        _popupStates = _sceneObject.FindById<ControlNode>("popupStates");
        _bgHolder = _popupStates.FindById<ContainerNode>("bgHolder");
        _groupBox = _popupStates.FindById<RenderStatesNode>("groupBox");
        _selectBtn = _popupStates.FindById<ButtonNode>("selectBtn");
        _itemBox = _popupStates.FindById<RenderStatesNode>("itemBox");
        _groupName = _popupStates.FindById<MultilineBitmapTextNode>("groupName");
        _arrowBtn = _popupStates.FindById<ButtonNode>("arrowBtn");
        _selectItemBtn = _popupStates.FindById<ButtonNode>("selectItemBtn");
        // setPlaceholder is searched for under groupBox and cardLayoutTemplateHolder under
        // itemBox, so both lines depend on those two fields being assigned above them.
        _setPlaceholder = _groupBox.FindById<LinearLayoutGroupNode>("setPlaceholder");
        _cardLayoutTemplateHolder = _itemBox.FindById<ContainerNode>("cardLayoutTemplateHolder");
        base.InitializeComponents();
    }
}
