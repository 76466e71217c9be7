// CommonGameStateMachineBuilderNew imports TelmeRia.Slot.GameRuleLogic and uses no type of it; this declares the
// namespace so the import resolves.
namespace TelmeRia.Slot.GameRuleLogic
{
}
