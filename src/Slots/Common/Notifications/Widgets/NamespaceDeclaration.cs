// PaymentPageBenefitIconControl imports Slots.Common.Notifications.Widgets and uses no type of it; this declares
// the namespace so the import resolves.
namespace Slots.Common.Notifications.Widgets
{
}
