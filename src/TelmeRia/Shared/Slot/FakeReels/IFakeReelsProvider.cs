/*
 * Returns the fake reels as nested lists of integers.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.FakeReels
{
    public interface IFakeReelsProvider
    {
        List<List<int>> GetFakeReels();
    }
}
