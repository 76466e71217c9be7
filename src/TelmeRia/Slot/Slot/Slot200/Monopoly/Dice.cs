/*
 * Plays a dice roll by posting "roll" to the outer node and a value event such as "dice_4" to its
 * "dice" child, then returns a fixed 4400 ms delay to await.
 */
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    public class Dice
    {
        private const int AnimationDelay = 4400;

        private readonly AbstractNode _diceRoll;
        private readonly AbstractNode _dice;

        public Dice(AbstractNode diceRoll)
        {
            _diceRoll = diceRoll;
            _dice = diceRoll.FindById<AbstractNode>("dice");
        }

        public Task Drop(int value)
        {
            _diceRoll.PostStateMachineEvent("roll");
            _dice.PostStateMachineEvent("dice_" + value);

            return Task.Delay(AnimationDelay);
        }
    }
}
