// UserCenterBonusButtonsUiControl imports Slots.Common.Assets and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Assets
{
}
