/*
 * Dice area of the board: exposes the dice, shows asynchronously, hides synchronously, and
 * displays points left and the next feature id.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Components.BoardGame
{
   public interface IDanceBoardDiceArea<TDice>
   {
      TDice Dice { get; }

      Task ShowDiceAreaAsync();
      void HideDiceArea();

      void SetDiceAreaPointsLeft(int pointsLeft);

      void SetNextFeatureId(int nextFeatureId);
   }
}
