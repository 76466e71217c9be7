/*
 * Stop-phase mega symbol that adds grid placement from the base class to a wrapped stop symbol.
 * Positioning acts on the wrapped symbol's node, and StopAsync and WinAsync hand the token
 * straight to it.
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
    internal class Slot272MegaSymbolControlStop : Slot272MegaSymbolControlBase, ISlot272MegaSymbolStop
    {
        private readonly ISlot272MegaSymbolStop _megaSymbol;
        public override AbstractNode Scene => _megaSymbol.Scene;

        public Slot272MegaSymbolControlStop(ISlot272MegaSymbolStop megaSymbol, Vector2D symbolSize) : base(symbolSize)
        {
            _megaSymbol = megaSymbol;
        }

        public Task StopAsync(CancellationToken token)
        {
            return _megaSymbol.StopAsync(token);
        }

        public Task WinAsync(CancellationToken token)
        {
            return _megaSymbol.WinAsync(token);
        }
    }
}
