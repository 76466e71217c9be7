/*
 * Chip configuration extending the cash icon config: green and blue value ranges, base chip icon
 * and jackpot offset, red and green chip and jackpot id lists, and a firework icon map. Every
 * member is settable.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot269.Config
{
    public interface ISlot269ChipsConfig : ICashIconConfig
    {
        int MinGreenChipValue { get; set; }
        int MaxGreenChipValue { get; set; }
        int MinBlueChipValue { get; set; }
        int MaxBlueChipValue { get; set; }
    
        int BaseChipIconId { get; set; }
        int JackpotChipOffset { get; set; }
    
        List<int> RedChipsIds { get; set; }
        List<int> GreenChipsIds { get; set; }
        List<int> RedJackpotsIds { get; set; }
        List<int> GreenJackpotsIds { get; set; }
    
        IDictionary<int, int> FireworkIcons { get; set; }
    }
}
