using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Components
{
    /// <summary>
    /// A cash icons component that knows its controller's own type.
    /// </summary>
    public class CashIconsComponent<TController> : CashIconsComponent where TController : ICashIconsController
    {
        protected new TController CashIconsController { get; }

        public CashIconsComponent(TController cashIconsController, IList<int> cashIconIds)
            : base(cashIconsController, cashIconIds)
        {
            CashIconsController = cashIconsController;
        }
    }
}
