// GameQuestManager imports Slots.Common.Infra.GameObjectScheduling and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Infra.GameObjectScheduling
{
}
