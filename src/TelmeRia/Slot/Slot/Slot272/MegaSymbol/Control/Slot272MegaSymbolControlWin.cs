/*
 * Win-phase mega symbol that adds grid placement from the base class to a wrapped win symbol,
 * forwarding icon changes and the show animation to it.
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Ui;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Control
{
    internal class Slot272MegaSymbolControlWin : Slot272MegaSymbolControlBase, ISlot272MegaSymbolWin
    {
        private readonly ISlot272MegaSymbolWin _megaSymbol;

        /// <summary>
        /// This value is stored only on the wrapper, and SetIconIdAsync does not update it.
        /// </summary>
        public int IconId { get; set; }
        public override AbstractNode Scene => _megaSymbol.Scene;

        public Slot272MegaSymbolControlWin(ISlot272MegaSymbolWin megaSymbol, Vector2D symbolSize) : base(symbolSize)
        {
            _megaSymbol = megaSymbol;
        }

        public Task SetIconIdAsync(int id, CancellationToken token)
        {
            return _megaSymbol.SetIconIdAsync(id, token);
        }

        public Task ShowAsync(CancellationToken token)
        {
            return _megaSymbol.ShowAsync(token);
        }
    }
}
