/*
 * Contract supplying a list of IconIndex values for walking icons.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.WalkingIcons
{
    public interface IWalkingIconsDataProvider
    {
        IList<IconIndex> GetData();
    }
}
