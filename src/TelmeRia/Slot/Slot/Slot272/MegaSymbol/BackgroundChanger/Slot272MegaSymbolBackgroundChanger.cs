/*
 * Plays background animations on one scene node to switch the slot's backdrop between base game,
 * free spins, mega symbol and mega symbol multiplier looks. The node is found by the id in the
 * mega symbol config on the first switch. Each switch fetches one named animation from that node
 * and runs it through the frame pulse, returning a task tied to that run and the caller's token.
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.BackgroundChanger
{
    internal class Slot272MegaSymbolBackgroundChanger
    {
        private readonly IFramePulse _framePulse;
        /// <summary>
        /// The node is resolved on first use rather than in the constructor, so the scene only has
        /// to be loaded by the time a switch is first asked for. Later switches reuse the same
        /// node.
        /// </summary>
        private readonly Lazy<AbstractNode> _bg;

        /// <summary>
        /// These are animation names looked up on the background node, and each ChangeTo method
        /// plays exactly one of them.
        /// </summary>
        private const string BaseGameActionName = "bg0";
        private const string FreeSpinsActionName = "bg1";
        private const string MegaSymbolActionName = "bgAnim0";
        private const string MegaSymbolMultiplierActionName = "bgAnim1";

        private AbstractIntervalAction BaseGameBgAction => _bg.Value.GetAnimation(BaseGameActionName);

        private AbstractIntervalAction FreeSpinsBgAction => _bg.Value.GetAnimation(FreeSpinsActionName);

        private AbstractIntervalAction MegaSymbolBgAction => _bg.Value.GetAnimation(MegaSymbolActionName);

        private AbstractIntervalAction MegaSymbolMultiplierBgAction => _bg.Value.GetAnimation(MegaSymbolMultiplierActionName);

        public Slot272MegaSymbolBackgroundChanger(ISlot272MegaSymbolConfig megaSymbolConfig, IFramePulse framePulse, ISlotSceneProvider slotSceneProvider)
        {
            _framePulse = framePulse;
            _bg = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>(megaSymbolConfig.MegaSymbolBgName));
        }

        public Task ChangeToBaseGameAsync(System.Threading.CancellationToken token)
        {
            return _framePulse.StartActionAsync(BaseGameBgAction, token);
        }

        public Task ChangeToFreeSpinsAsync(System.Threading.CancellationToken token)
        {
            return _framePulse.StartActionAsync(FreeSpinsBgAction, token);
        }

        public Task ChangeToMegaSymbolAsync(System.Threading.CancellationToken token)
        {
            return _framePulse.StartActionAsync(MegaSymbolBgAction, token);
        }

        public Task ChangeToMegaSymbolMultiplierAsync(System.Threading.CancellationToken token)
        {
            return _framePulse.StartActionAsync(MegaSymbolMultiplierBgAction, token);
        }
    }
}
