/*
 * Scatter kind names as uppercase strings: free spins, paying and mini game.
 */
namespace TelmeRia
{
    public class ScatterTypeConstants
    {
        public const string FREE_SPINS = "FREE_SPINS";
        public const string PAYING = "PAYING";
        public const string MINI_GAME = "MINI_GAME";
    }
}
