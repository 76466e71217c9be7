/*
 * Bit flags that combine, so TotalWin | Picks has the value 3.
 */
using System;

namespace MinigameEngine.Infrastructure.Enums
{
    [Flags]
    public enum RoundReturn
    {
        None = 0,
        TotalWin = 1 << 0,
        Picks = 1 << 1
    }
}
