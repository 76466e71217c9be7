/*
 * Supplies the list of BonusGameData entries for external bonus games.
 */
using System.Collections.Generic;
using Slots.Common.ExternalBonus;

namespace TelmeRia.Shared.ExternalBonusGame
{
    public interface IExternalBonusGameDataProvider
    {
        IList<BonusGameData> GetData();
    }
}
