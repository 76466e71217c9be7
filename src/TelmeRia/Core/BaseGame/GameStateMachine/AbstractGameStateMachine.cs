/*
 * Declares an empty abstract class with no members, fields or behavior.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine
{
    public abstract class AbstractGameStateMachine
    {
    }
}
