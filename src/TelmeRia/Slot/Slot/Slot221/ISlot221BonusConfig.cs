/*
 * Holds bonus icon ids and an integer delay after a bonus.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot221 {
    public interface ISlot221BonusConfig {
        IList<Int32> BonusIconIds { get; }
        Int32 AfterBonusDelay { get; }
    }
}
