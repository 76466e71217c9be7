// The parts import TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin in 20 files; most of them use
// none of its transitions (none is written yet), so this declares the namespace for their imports.
namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin
{
}
