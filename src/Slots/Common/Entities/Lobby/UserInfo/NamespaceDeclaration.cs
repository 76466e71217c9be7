// IDailyBonusScreen imports Slots.Common.Entities.Lobby.UserInfo and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Entities.Lobby.UserInfo
{
}
