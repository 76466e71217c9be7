/*
 * Spin-phase mega symbol that adds grid placement from the base class to a wrapped spin symbol.
 * Scene comes from the wrapped symbol, so setting Reel, Line or Size moves and reorders that
 * symbol's node. Time scale, icon id and spin calls pass straight through.
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Ui;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Control
{
    internal class Slot272MegaSymbolControlSpin : Slot272MegaSymbolControlBase, ISlot272MegaSymbolSpin
    {
        private readonly ISlot272MegaSymbolSpin _megaSymbol;
        public override AbstractNode Scene => _megaSymbol.Scene;

        public Slot272MegaSymbolControlSpin(ISlot272MegaSymbolSpin megaSymbol, Vector2D symbolSize) : base(symbolSize)
        {
            _megaSymbol = megaSymbol;
        }

        public void SetTimeScale(float scale)
        {
            _megaSymbol.SetTimeScale(scale);
        }

        public Task SetIconIdAsync(int id, System.Threading.CancellationToken token)
        {
            return _megaSymbol.SetIconIdAsync(id, token);
        }

        public Task SpinAsync(System.Threading.CancellationToken token)
        {
            return _megaSymbol.SpinAsync(token);
        }
    }
}
