/*
 * Extends the icon operations contract with free spin steps that animate icons, or substitute them
 * with one icon id, from nudging data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot124
{
    public interface IIconFreeSpinsOperationsComponent : IIconOperationsComponent
	{
        Task StartIconsAnimation(IEnumerable<Slot124NudgingData> movableItems);
        Task SubstituteIcons(IEnumerable<Slot124NudgingData> nudgingItems, int substituteToIcon);
    }
}
