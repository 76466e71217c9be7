/*
 * Fills the Slot249 feature-bet popup with one button per bet value, each showing its bet value
 * and a line of multipliers.
 */
using System.Collections.Generic;
using Monosyne.Ext;
using Monosyne.Sound;
using Slots.Common.Slot;
using TelmeRia.Slot.Components.PopupsComponents;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;

namespace TelmeRia.Slot.Slot.Slot249.FeatureBet
{            
    internal class Slot249FeatureBetPopup : Slot221FeatureBetPopup
    {        
        public Slot249FeatureBetPopup(ControlNode node) : base(node)
        {           
        }

        /// <summary>
        /// Button i is bound to the scene node "item"+i. The scene therefore needs item0 up to
        /// item(N-1) for N bet values, and the text list needs at least N entries. Every button
        /// gets the same multiplier list but its own texts.
        /// </summary>
        public void SetFeatureBetValuesAndMultipliers(IList<int> multiplierList, IList<long> betValues, IList<IList<string>> multiplierTextList)
        {
            // The show event is posted without awaiting, so the buttons are built while it plays.
            _sceneObject.PostStateMachineEventAsync("show");
            // Replaces any button list from an earlier call.
            _buttons = new List<Slot221.FeatureBetButton>();
            for (int i = 0; i < betValues.Count; i++)
            {
                var itemObj = _sceneObject.FindById<ButtonNode>("item" + i);
                var multiplierTextObj = itemObj.FindById<AbstractTextRendererNode>("multiplier");
                var button = new Slot249FeatureBetButton(i, itemObj, itemObj.FindByType<AbstractTextRendererNode>(), multiplierTextObj);
                button.SetValue(betValues[i]);
                button.SetMultiplier(multiplierList, multiplierTextList[i]);
                // Every button sends its presses to the base popup's OnBetButtonPressed.
                button.Selected += OnBetButtonPressed;
                _buttons.Add(button);
            }
        }               
    }
}
