// PaymentPageBenefitIconControl imports Slots.Common.Model.Player and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Model.Player
{
}
