/*
 * Disposable coin-purchase line view with buy and tooltip events, text setters, a checkbox, a
 * benefit container and layout modes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Buy.Coins
{
    public interface IBuyCoinsSingleLineControl : IDisposable
    {
        event Action BuyButtonClicked;

        event Action IconsTooltipClicked;

        /// <summary>
        /// Price, Amount, AmountWithDiscount and Multiplier are write-only strings, so callers pass
        /// finished text and cannot read it back.
        /// </summary>
        string Price { set; }

        string Amount { set; }

        string AmountWithDiscount { set; }

        string Multiplier { set; }

        AbstractNode Root { get; }

        CheckBoxNode CheckBox { get; }

        ContainerNode BenefitContainer { get; }

        Task SetDoubleLinesModeAsync(CancellationToken token);

        void SetSingleLineMode();

        void FloatingAnimations();

        void AmountsContainerFloating();
    }
}
