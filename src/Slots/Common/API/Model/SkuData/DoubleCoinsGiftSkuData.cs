/*
 * Holds only a long Duration, and this type fixes no unit for it.
 */
namespace Slots.Common.API.Model.SkuData
{
    public class DoubleCoinsGiftSkuData
    {
        public long Duration { get; set; }
    }
}
