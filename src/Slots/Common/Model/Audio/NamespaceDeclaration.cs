// CabaretRougeAutoSpinGameLogicComponentListener, CabaretRougeBaseDancersComponent import
// Slots.Common.Model.Audio and use no type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Model.Audio
{
}
