/*
 * Lists the flat reel indexes of the icons in the current spin's scatter win lines.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic
{
    public class Slot288ScatterPositionProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot288ScatterPositionProvider(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        /// <summary>
        /// The query is lazy, so Current is read on each enumeration. Indexes keep win line order,
        /// and an index shared by two scatter lines appears twice.
        /// </summary>
        public IEnumerable<int> GetScatterPositions() => _responseProvider.Current.WinLines.Where(i => i.IsScatter).SelectMany(i => i.IconsIndexes);
    }
}
