// The parts import TelmeRia.Core.BaseGame.GenericStateMachine.StateMachineBasedOnTransitions in 4 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.BaseGame.GenericStateMachine.StateMachineBasedOnTransitions
{
}
