// PaymentPageBenefitIconControl imports Slots.Common.UI.Resources.Widgets.Popup and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.UI.Resources.Widgets.Popup
{
}
