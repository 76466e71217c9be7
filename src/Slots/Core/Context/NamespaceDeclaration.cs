// UserCenterBonusButtonsUiControl imports Slots.Core.Context and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Core.Context
{
}
