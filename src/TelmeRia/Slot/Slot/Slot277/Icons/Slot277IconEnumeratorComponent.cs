/*
 * Icon enumerator for the multi-engine reels. It supplies a fixed reel preparer, picks random
 * icons between a configured start and end id, and does nothing when general free spins start.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using System;

namespace TelmeRia.Slot.Slot.Slot277.Icons
{
    internal class Slot277IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly IConfigReelsPreparer _configReelsPreparer;
        private readonly int _startIcon;
        private readonly int _endIcon;

        public Slot277IconEnumeratorComponent(IConfigReelsPreparer configReelsPreparer, int startIcon, int endIcon)
        {
            _configReelsPreparer = configReelsPreparer;
            _startIcon = startIcon;
            _endIcon = endIcon;
        }

        /// <summary>
        /// Left empty, so the start of general free spins triggers no extra icon work here.
        /// </summary>
        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            // The same start/end range is used whatever reel index or argument is given, and each
            // call of the returned function draws anew.
            return parameter => Random.Next(_startIcon, _endIcon);
        }

        protected override IConfigReelsPreparer GetCofigReelsPreparer()
        {
            // Always returns the preparer passed to the constructor.
            return _configReelsPreparer;
        }
    }
}
