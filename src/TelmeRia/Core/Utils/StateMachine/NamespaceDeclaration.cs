// The parts import TelmeRia.Core.Utils.StateMachine in 2 files and use no type of it; this declares the
// namespace so the imports resolve.
namespace TelmeRia.Core.Utils.StateMachine
{
}
