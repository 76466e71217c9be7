/*
 * Shows a coins popup built on the inner jackpot popup and fills one of its text nodes with a win
 * formula. The node lookup happens after the base class sets up its components.
 */
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using Slots.Common.Scene.Resources.Slot;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot141.Scatter;

[SlotResource("slot/popups/coins/scene.object")]
internal class Slot141CoinsPopup : InnerJackpotPopupV3
{
    private BitmapTextNode _formula = default!;

    public Slot141CoinsPopup(ContainerNode node)
        : base(node)
    {
    }

    protected override void InitializeComponents()
    {
        base.InitializeComponents();

        // SetFormula writes through this field, so it must not be called before
        // InitializeComponents has run.
        _formula = FindById<BitmapTextNode>("formula_text");
    }

    /// <summary>
    /// totalWin is printed exactly as passed and is not computed from win times multiplier.
    /// </summary>
    public void SetFormula(long win, long totalWin, int multiplier)
    {
        _formula.TextRenderer.Text =
            $"{win.ToCommaSeparatedString()} x {multiplier} = {totalWin.ToCommaSeparatedString()}";
    }
}
