// PaymentPageBenefitIconControl imports Slots.Common.Gui.Coins and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Gui.Coins
{
}
