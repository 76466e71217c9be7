/*
 * Loads scatter game item controls of a given subtype for icon indices, returning them
 * asynchronously as a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot270.ScatterGame
{
    public interface IScatterGameObjectLoader
    {
        Task<List<T>> LoadScatterGameObjectAsync<T>(IList<IconIndex> icons) where T : Slot270ScatterGameItemUiControl;
    }
}
