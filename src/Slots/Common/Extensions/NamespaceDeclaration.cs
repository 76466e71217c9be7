// Bonus281ScreenUiControl.3, PaymentPageBenefitIconControl and others import Slots.Common.Extensions and use no
// type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Extensions
{
}
