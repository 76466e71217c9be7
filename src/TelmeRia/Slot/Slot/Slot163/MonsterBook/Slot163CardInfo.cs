/*
 * Describes one purchasable card in the slot-163 store list. It adds price, selection and
 * processing flags, and it points the base store item at the card's scene nodes by fixed ids,
 * using the card's root node itself as the action button.
 */
using TelmeRia.Shared.Slot.SlotMarket;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot163.MonsterBook;

public class Slot163CardInfo : AbstractSlotStoreItem
{
    public int Price;

    public bool IsSelected;

    public int SelectedId;

    public bool IsProcessing;

    public Slot163CardInfo(int id) : base(id)
    {
    }

    public void SetItemCardSideHidden(bool hidden)
    {
        ItemSide.Hidden = hidden;
    }

    protected override ITextRenderer GetPriceText(ControlNode rootSceneObject)
    {
        return rootSceneObject.FindById<AbstractTextRendererNode>("card_gem_txt").TextRenderer;
    }

    protected override ControlNode GetItemSide(ControlNode rootSceneObject)
    {
        return rootSceneObject.FindById<ControlNode>("card_side");
    }

    protected override AbstractNode GetFlyHolder(ControlNode rootSceneObject)
    {
        return rootSceneObject.FindById<AbstractNode>("card_bounds");
    }

    /// <summary>
    /// The cast requires the card's root node to be a ButtonNode; any other root type throws
    /// InvalidCastException.
    /// </summary>
    protected override ButtonNode GetActionButton(ControlNode rootSceneObject)
    {
        return (ButtonNode)rootSceneObject;
    }
}
