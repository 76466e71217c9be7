/*
 * States of a maze door, with Closed first and therefore the default.
 */
namespace ZALVETIA.Common.UI.Model.Maze
{
	public enum MazeDoorState
	{
        Closed,
        Empty,
        Coins,
        Reward,
        Multiplier,
        NextRoom
    }
}
