/*
 * Pot and jackpot config pairing System.Range values with names, plus a flat list of icon ids.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    public interface ISlot262PotsConfig
    {
        Tuple<Range, string> PotIconIds { get; }
        List<Tuple<Range, string>> AllJackpots { get; }
        IList<int> AllPotAndJackpotsIcons { get; }
	}
}
