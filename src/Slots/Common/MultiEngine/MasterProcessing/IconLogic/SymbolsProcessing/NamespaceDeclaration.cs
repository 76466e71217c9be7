// Slot223BuilderModule, Slot231BuilderModule import
// Slots.Common.MultiEngine.MasterProcessing.IconLogic.SymbolsProcessing and use no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.MultiEngine.MasterProcessing.IconLogic.SymbolsProcessing
{
}
