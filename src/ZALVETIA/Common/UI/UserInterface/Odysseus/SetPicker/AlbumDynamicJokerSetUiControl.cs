/*
 * Backs a single set entry: a checkbox, a counter text and a holder for the set's icon, all found
 * under the animStates node. A checkbox click is re-raised as Clicked with this instance as its
 * argument, so one handler can tell which of many entries was pressed. IsChecked reads and writes
 * the checkbox's Checked value directly.
 */
using System;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Many;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.SetPicker;


[NotUniquePerMoment(3)]
[DynamicSceneResource("{Odysseus}/SetPicker/set.object")]
public class AlbumDynamicJokerSetUiControl : LayoutElementUiControl
{
    public static class States
    {
        public const string Up = "up";
    }

    protected ControlNode _animStates;
    protected ContainerNode _setIconHolder;
    protected BitmapTextNode _itemsCounter;
    protected CheckBoxNode _checkbox;

    public event Action<AlbumDynamicJokerSetUiControl>? Clicked;

    public bool IsChecked
    {
        get => _checkbox.Checked;
        set => _checkbox.Checked = value;
    }

    public ContainerNode SetIconHolder => _setIconHolder;

    public AlbumDynamicJokerSetUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
    {}

    protected override void OnInitialize()
    {
        base.OnInitialize();
        _checkbox.Clicked += () => Clicked?.Invoke(this);
    }

    /// <summary>
    /// Writes collected over total; for example, 3 and 10 give the text 3/10. The values are not
    /// checked against each other, so 12 and 10 would show 12/10.
    /// </summary>
    public void SetTotalItemsCount(int collectedCardCount, int allCardsCount)
    {
        _itemsCounter.TextRenderer.Text = $"{collectedCardCount}/{allCardsCount}";
    }
    public void Checkbox_Up()
    {
        _checkbox.StateMachine.SendEvent("up");
    }
    protected override void InitializeComponents()
    {
        _animStates = _sceneObject.FindById<ControlNode>("animStates");
        _setIconHolder = _animStates.FindById<ContainerNode>("setIconHolder");
        _itemsCounter = _animStates.FindById<BitmapTextNode>("itemsCounter");
        _checkbox = _animStates.FindById<CheckBoxNode>("checkbox");
        base.InitializeComponents();
    }
}
