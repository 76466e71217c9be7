/*
 * Writes free-spins top-panel values into text nodes of the slot scene and drives the panel's
 * state machine. The panel node is found lazily by its configured id. Each text field is then
 * found lazily inside that panel, so the first use of any field also resolves the panel. Once
 * resolved, each node is cached for later calls.
 */
using System;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Slot.Scene;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277FreeSpinsTopPanelScreen 
    {
        private readonly Lazy<AbstractNode> _freeSpinsTopPanelScene;
        private readonly Lazy<BitmapTextNode> _freeSpinsCounter;  
        private readonly Lazy<BitmapTextNode> _freeSpinsPrize;
        private readonly Lazy<BitmapTextNode> _freeSpinsMultiplier;
        private readonly Lazy<BitmapTextNode> _freeSpinsBet;
        private readonly Lazy<BitmapTextNode> _freeSpinsWildsCounter;

        public Slot277FreeSpinsTopPanelScreen(ISlotSceneProvider slotSceneProvider, Slot277FreeSpinsConfig freeSpinsConfig)
        {
            // Searched in the whole slot scene; the text fields below are searched only inside
            // this node.
            _freeSpinsTopPanelScene = new Lazy<AbstractNode>(
                () => slotSceneProvider.SlotScene.FindById<AbstractNode>(freeSpinsConfig.TopPanelNodeId));
            _freeSpinsPrize = new Lazy<BitmapTextNode>(
                () => _freeSpinsTopPanelScene.Value.FindById<BitmapTextNode>(freeSpinsConfig.TotalWinFieldId));
            _freeSpinsCounter = new Lazy<BitmapTextNode>(
                () => _freeSpinsTopPanelScene.Value.FindById<BitmapTextNode>(freeSpinsConfig.CurrentSpinsCounterId));
            _freeSpinsMultiplier = new Lazy<BitmapTextNode>(
                () => _freeSpinsTopPanelScene.Value.FindById<BitmapTextNode>(freeSpinsConfig.CurrentMultiplierId));
            _freeSpinsBet = new Lazy<BitmapTextNode>(
                () => _freeSpinsTopPanelScene.Value.FindById<BitmapTextNode>(freeSpinsConfig.TotalBetNodeId));
            _freeSpinsWildsCounter = new Lazy<BitmapTextNode>(
                () => _freeSpinsTopPanelScene.Value.FindById<BitmapTextNode>(freeSpinsConfig.WildsCounterNodeId));
        }

        public void SetFreeSpinsCounter(int count)
        {
            _freeSpinsCounter.Value.TextRenderer.Text = count.ToString();
        }

        public void SetFreeSpinPrize(long prizeAmount)
        {
            // A prize of zero or less clears the field instead of showing a number.
            _freeSpinsPrize.Value.TextRenderer.Text = prizeAmount > 0 ? prizeAmount.ToCommaSeparatedString() : string.Empty;
        }

        public void SetFreeSpinsMultiplier(double multiplier)
        {
            // The "X" suffix is always appended after the formatted multiplier.
            _freeSpinsMultiplier.Value.TextRenderer.Text = multiplier.ToCommaSeparatedString() + "X";
        }

        public void SetBetValue(long bet)
        {
            // The bet is formatted by the ToShortenedString extension with an argument of 3.
            _freeSpinsBet.Value.TextRenderer.Text = bet.ToShortenedString(3);
        }
        
        public void SetWildsCounter(int count)
        {
            _freeSpinsWildsCounter.Value.TextRenderer.Text = count.ToString();
        }

        /// <summary>
        /// The panel node must be a GameComponent, or the cast throws InvalidCastException. stateId
        /// is posted as a state-machine event name, such as the "hide" used by the top-panel
        /// controller.
        /// </summary>
        public void SetPanelState(string stateId)
        {
            ((GameComponent)_freeSpinsTopPanelScene.Value).PostStateMachineEvent(stateId);
        }
    }
}
