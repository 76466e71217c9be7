using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace Slots.Common.SlotUi.Footer
{
    /// <summary>
    /// The footer scene of a slot: spin, bet and lines buttons, the win, bet and balance texts, and
    /// the holders panels and indicators are put in.
    /// </summary>
    public interface ISlotFooter
    {
        ContainerNode RootComponent { get; }

        AbstractNode SceneObject { get; }

        AbstractNode FooterBounds { get; }

        ButtonNode PaytableButton { get; }

        ButtonNode LinesIncreaseButton { get; }

        ButtonNode LinesDecreaseButton { get; }

        ButtonNode BetIncreaseButton { get; }

        ButtonNode BetDecreaseButton { get; }

        ButtonNode MaxLinesButton { get; }

        BitmapTextNode WinText { get; }

        /// <summary>
        /// The caption over the win ("WIN:" or "TOTAL WIN:").
        /// </summary>
        AbstractNode TitleWinText { get; }

        BitmapTextNode TotalBetText { get; }

        BitmapTextNode BetText { get; }

        BitmapTextNode LinesText { get; }

        BitmapTextNode CoinsText { get; }

        BitmapTextNode InfoText { get; }

        ContainerNode WinHolder { get; }

        ContainerNode CustomIndicatorHolder { get; }

        ContainerNode BorderIndicator { get; }

        ControlNode MaxBetTooltip { get; }

        ControlNode SkipTooltip { get; }

        /// <summary>
        /// The free spins count text of the free spins indicator.
        /// </summary>
        AbstractNode FreeSpinsText { get; }

        ButtonNode SpinsVal0Button { get; }

        ButtonNode SpinsVal1Button { get; }

        ButtonNode SpinsVal2Button { get; }

        ButtonNode SpinsVal3Button { get; }

        ButtonNode SpinsVal4Button { get; }

        BitmapTextNode SpinsText0 { get; }

        BitmapTextNode SpinsText1 { get; }

        BitmapTextNode SpinsText2 { get; }

        BitmapTextNode SpinsText3 { get; }

        BitmapTextNode SpinsText4 { get; }

        void SpinsPanel_ShowPanel();

        void SpinsPanel_HidePanel();

        void Indicator_Empty();

        void Indicator_CustomIndicator();

        void Indicator_Freespins();

        void Indicator_Pickstuff();

        void SceneRoot_Bigbet();

        void SceneRoot_Multiplier();

        void BetButton_Upbigbet();

        void BetButton_Disbigbet();

        void BetDecreaseButton_Upbigbet();

        void BetDecreaseButton_Disbigbet();

        void UpgradeBtnTooltip_Default();

        void UpgradeBtnTooltip_Show();

        void MaxBetTooltip_Default();

        void SkipTooltip_SkipShow();

        void SkipTooltip_SkipHide();

        void HideMaxBetTooltip();

        void SetUpgradeButtonTouchable(bool touchable);

        void SetUpgradeButtonVisibility(bool visible);

        void Dispose();
    }
}
