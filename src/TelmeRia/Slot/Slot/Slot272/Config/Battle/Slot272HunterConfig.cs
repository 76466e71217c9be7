/*
 * Per-hunter config read from JSON: an id and fake reels as a list of integer lists.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot272.Config.Battle;

public class Slot272HunterConfig
{
    public int Id { get; set; }
    
    public IList<IList<int>> FakeReels { get; set; }
}
