/*
 * Maps win states to lowercase names: Big, Mega and Small get their own name, and any other value
 * gives "default".
 */
using TelmeRia.Core;
using System;

namespace TelmeRia.Slot.Slot.Slot96
{
    public static class Slot96WinExtension
    {
        public static String GetName(this Slot96WinState winState)
        {
            switch (winState)
            {
                case Slot96WinState.Big:
                    return "big";
                case Slot96WinState.Mega:
                    return "mega";
                case Slot96WinState.Small:
                    return "small";
                default:
                    return "default";
            }
        }
    }
}
