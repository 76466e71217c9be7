/*
 * String constants that name the states of this slot's game state machine. Each value is the same
 * text as its constant name.
 */
namespace TelmeRia.Slot.Slot.Slot277.StateMachine
{
    public class Slot277GameStateMachineStates
    {
        /// <summary>
        /// The same four features (Wins, Spins, Wilds, Boxes) each appear three times: as a Super
        /// scatter state, as a plain scatter state and as a free-spins state. The last four
        /// constants are free-spin and progression states not tied to a single feature.
        /// </summary>
        public const string SuperWinsScatter = "SuperWinsScatter";
        public const string SuperSpinsScatter = "SuperSpinsScatter";
        public const string SuperWildsScatter = "SuperWildsScatter";
        public const string SuperBoxesScatter = "SuperBoxesScatter";
        public const string WinsScatter = "WinsScatter";
        public const string SpinsScatter = "SpinsScatter";
        public const string WildsScatter = "WildsScatter";
        public const string BoxesScatter = "BoxesScatter";
        public const string WinsFreeSpins = "WinsFreeSpins";
        public const string SpinsFreeSpins = "SpinsFreeSpins";
        public const string WildsFreeSpins = "WildsFreeSpins";
        public const string BoxesFreeSpins = "BoxesFreeSpins";
        public const string ResetFreeSpins = "ResetFreeSpins";
        public const string UpdateFreeSpins = "UpdateFreeSpins";
        public const string EndOfSuperFreeSpins = "EndOfSuperFreeSpins";
        public const string Progression = "Progression";
    }
}
