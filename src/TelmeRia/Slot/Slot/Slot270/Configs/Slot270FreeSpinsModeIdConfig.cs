using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot270.Configs
{
    public class Slot270FreeSpinsModeIdConfig
    {
        /// <summary>
        /// Order sets the implicit values 0 to 7, which match the start-mode ids in the maps below.
        /// </summary>
        private enum StartFreeSpinModeNames
        {
            Regular,
            RegularWithWatermarks,
            RegularWithMultiplier,
            BeeEater,
            Zebra,
            Caracal,
            Crocodile,
            Elephant
        }
        
        public IReadOnlyList<int> BookSuperFreeSpinsModeIdsList { get; set; } = new List<int>
        {
            3, // BeeEater
            4, // Zebra
            5, // Caracal
            6, // Crocodile
            7 // Elephant
        };
        
        public IReadOnlyList<int> BookFreeSpinsModeIdsList { get; set; } = new List<int>
        {
            8, // BeeEater
            9, // Zebra
            10, // Caracal
            11, // Crocodile
            12 // Elephant
        };
        
        /// <summary>
        /// Used by the end popup whenever the free-spin multiplier is above 1.
        /// </summary>
        public int DoubleMultiplierModeId { get; set; } = 2;
        
        /// <summary>
        /// Start popup page per server mode id; every id the server can send must be present or the
        /// lookup throws.
        /// </summary>
        public Dictionary<int, int> StartFreeSpinsModeIdDependencies { get; set; } = new Dictionary<int, int>
        {
            { 0, 0 }, // Start Regular
            { 1, 1 }, // Start with watermarks
            { 2, 2 }, // Start with multiplier
            { 3, 3 }, // Start BeeEater
            { 4, 4 }, // Start Zebra
            { 5, 5 }, // Start Caracal
            { 6, 6 }, // Start Crocodile
            { 7, 7 }, // Start Elephant
            {8, 0}, // Book BeeEater - Start Regular
            {9, 0}, // Book Zebra - Start Regular
            {10, 0}, // Book Caracal - Start Regular
            {11, 0}, // Book Crocodile - Start Regular
            {12, 0}, // Book Elephant - Start Regular
        };

        /// <summary>
        /// End and retrigger page per server mode id; missing ids throw on lookup.
        /// </summary>
        public Dictionary<int, int> EndFreeSpinsModeIdDependencies { get; set; } = new Dictionary<int, int>
        {
            { 0, 0 }, // Start Regular - End Regular
            { 1, 1 }, // Start with watermarks - End with watermarks
            { 2, 2 }, // Start with multiplier - End with multiplier
            { 3, 1 }, // Start BeeEater - End with watermarks
            { 4, 1 }, // Start Zebra - End with watermarks
            { 5, 1 }, // Start Caracal - End with watermarks
            { 6, 1 }, // Start Crocodile - End with watermarks
            { 7, 1 }, // Start Elephant - End with watermarks
            {8, 1}, // Book BeeEater - End with watermarks
            {9, 1}, // Book Zebra - End with watermarks
            {10, 1}, // Book Caracal - End with watermarks
            {11, 1}, // Book Crocodile - End with watermarks
            {12, 1}, // Book Elephant - End with watermarks
        };
    }
}
