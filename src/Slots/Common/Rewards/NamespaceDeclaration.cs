// UserCenterBonusButtonsUiControl imports Slots.Common.Rewards and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Rewards
{
}
