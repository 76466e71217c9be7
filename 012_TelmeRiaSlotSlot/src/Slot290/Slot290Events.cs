using TelmeRia.Core.GameStateMachine;
using TelmeRia.Core.GameStateMachine.Conditions.Tasks.Configs;
using TelmeRia.Shared.GameStateMachine.Conditions.Groups.Actions;
using TelmeRia.Shared.GameStateMachine.Conditions.Groups.Actions.Configs;
using TelmeRia.Shared.GameStateMachine.Conditions.Groups.Triggers;
using TelmeRia.Shared.GameStateMachine.Conditions.Groups.Triggers.Config;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot290.Config.Bonus;
using TelmeRia.Slot.Slot.Slot290.GameStateMachineTransitions.Earlier.Rounds;

namespace TelmeRia.Slot.Slot.Slot290
{
    public class Slot290Events
    {
        /// <summary>
        /// Empty marker type; any meaning comes from its type name alone, because it carries no
        /// data.
        /// </summary>
        public class ChangeBackground
        {
        }
    }
}
