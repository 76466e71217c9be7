/*
 * A generic popup whose OK button opens customer support. The click handler is attached in
 * OnInitialize after the base popup initializes, so it runs alongside any OK handling the base
 * class sets up. It calls the injected customer support manager's OpenCustomerSupport.
 */
using ZALVETIA.Common.Model.CustomerSupport;
using ZALVETIA.Common.UserInterface.Popups;
using Monosyne.Scene.V3;
using Slots.Common;

namespace ZALVETIA.Common.UserInterface
{
    public class CustomerSupportPopup : GenericPopup
    {
        private readonly ICustomerSupportManager _customerSupport;

        public CustomerSupportPopup(ContainerNode node, SoundManager soundManager, ICustomerSupportManager customerSupport, ILogSenderWithPopup logSender)
            : base(node, soundManager, logSender)
        {
            _customerSupport = customerSupport;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _okBtn.Clicked += OnCustomerSupportClicked;
        }

        private void OnCustomerSupportClicked()
        {
            _customerSupport.OpenCustomerSupport();
        }
    }
}
