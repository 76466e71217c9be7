/*
 * Contract for a cashback promotion inbox item with before and during states, an accumulated value
 * and time span, and events passing the handling strategy on the payment page click or at the end
 * of the countdown.
 */
using System;
using Monosyne.MVC;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Cashback
{
    public interface ICashbackPromoUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        event Action<Model.Inbox.IInboxItemHandlingStrategy> OnGoToPaymentPageButtonClicked;
        event Action<Model.Inbox.IInboxItemHandlingStrategy> OnCountdownCompleted;
        void SetDuringState();
        void SetAccumulatedValue(double value);
        void SetAccumulationTimeSpan(TimeSpan accumulationTimeSpan);
        void SetBeforeState();
        void AccumulationCompleted();
    }
}
