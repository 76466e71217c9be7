/*
 * Lists the icon ids that count as cash icons.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Components
{
    public interface ICashIconConfig
    {
        IList<int> CashIconIds { get; }
    }
}
