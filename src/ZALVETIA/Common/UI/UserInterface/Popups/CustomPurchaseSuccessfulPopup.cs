using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup;

namespace ZALVETIA.Common.UI.UserInterface.Popups
{
    /// <summary>
    /// The purchase successful popup that lists what was bought: each benefit's item goes into the benefits holder,
    /// with big icons for a single benefit and small ones for several. The popup owns the benefits and disposes them
    /// with itself; the collect button closes it.
    /// </summary>
    [SceneResource("Popups/scenePurchaseSuccessfulCustom.object")]
    public class CustomPurchaseSuccessfulPopup : PopupV3Layout<Unit>, ICustomPurchaseSuccessfulPopup
    {
        protected ControlNode _purchaseSuccessful;
        protected ContainerNode _benefitsHolder;
        protected ButtonNode _collectBtn;

        public CustomPurchaseSuccessfulPopup(ContainerNode node) : base(node)
        {
        }

        public void AddPurchaseBenefits(IReadOnlyList<IPurchaseBenefit> purchaseBenefits)
        {
            foreach (var benefit in purchaseBenefits)
            {
                if (purchaseBenefits.Count == 1)
                    benefit.SizeStatesContainer_BigIcon();
                else
                    benefit.SizeStatesContainer_SmallIcon();
                _benefitsHolder.AddChild(benefit.ExtractContainer());
                AddOwnership(benefit);
            }
        }

        protected override void InitializeComponents()
        {
            _purchaseSuccessful = _sceneObject.FindById<ControlNode>("PurchaseSuccessful");
            _benefitsHolder = _purchaseSuccessful.FindById<ContainerNode>("BenefitsHolder");
            _collectBtn = _purchaseSuccessful.FindById<ButtonNode>("CollectBtn");

            base.InitializeComponents();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _collectBtn.Clicked += () => Close(Unit.Nothing);
        }
    }
}
