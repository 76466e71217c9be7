using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using Slots.Common;

namespace TelmeRia.Shared.Slot.Components
{
    /// <summary>
    /// Registers the machine's cash icons with their controller, each priced by the first prize of its
    /// paytable entry, once the slot is initialized; then shows their cash at the total bet, and again
    /// whenever the bet changes.
    /// </summary>
    public class CashIconsComponent : ListenerSlotComponent, IListener<BetChanged>
    {
        protected ICashIconsController CashIconsController { get; }

        protected IList<int> CashIconIds { get; }

        protected IReadOnlyDictionary<int, PayTableItem> PayTable => MachineEnvironment.ResponseWrapper.REStartGameResponse.Paytable;

        protected GameFeatureManager BetManager => MachineEnvironment.BetManager;

        public CashIconsComponent(ICashIconsController cashIconsController, IList<int> cashIconIds)
        {
            CashIconsController = cashIconsController;
            CashIconIds = cashIconIds;
        }

        public override void Initialize()
        {
            base.Initialize();
            InitializeCashIcons();
            UpdateIcons();
        }

        public void Handle(BetChanged message)
        {
            UpdateIcons();
        }

        protected virtual void InitializeCashIcons()
        {
            for (var i = 0; i < CashIconIds.Count; i++)
            {
                InitializeCashIcon(CashIconIds[i], i);
            }
        }

        protected virtual void InitializeCashIcon(int iconId, int iconIndex)
        {
            CashIconsController.RegisterIcon(MachineEnvironment.IconModel, iconId, GetIconPrice(iconId));
        }

        /// <summary>
        /// The first prize of the icon's paytable entry; 0 for an icon the paytable lacks.
        /// </summary>
        protected virtual double GetIconPrice(int iconId)
        {
            return PayTable.TryGetValue(iconId, out var item) ? item.Prizes.FirstOrDefault() : 0;
        }

        protected virtual void UpdateIcons()
        {
            CashIconsController.UpdateBet(BetManager.TotalFeatureValue);
        }
    }
}
