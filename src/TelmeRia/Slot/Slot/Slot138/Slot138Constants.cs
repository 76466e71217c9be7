/*
 * Named integer symbol identifiers for the Slot138 game, kept in one static holder so other
 * classes refer to symbols by name. All twelve values are distinct.
 */
namespace TelmeRia.Slot.Slot.Slot138
{
    internal class Slot138Constants
    {
        public const int LeprechaunId = 5;
        public const int SubstitutedWildX2Id = 22;
        public const int SubstitutedWildX3Id = 23;
        public const int CollectibleLeprechaunId = 16;
        public const int ScatterId = 1;
        public const int FsScatterId = 21;     
        public const int FairyToLeprechaunId = 17;
        public const int HatToLeprechaunId = 18;
        public const int SmokingPipeToLeprechaunId = 19;
        public const int HorseshoeToLeprechaunId = 20;
        /// <summary>
        /// GetMultiplierValue in Slot138FlyWildMultiplierComponent subtracts 1 from an icon's
        /// drawable index, so indices 3 and 4 would give the factors 2 and 3.
        /// </summary>
        public const int WildX2Id = 3;
        public const int WildX3Id = 4;
    }
}
