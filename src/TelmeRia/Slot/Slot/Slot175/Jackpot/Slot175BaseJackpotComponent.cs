/*
 * Sets up one jackpot panel item from the slot scene's "jackpot" node, with its digital text, up
 * to two win animations and a scrolling counting line. Initialize must run before anything uses
 * the item or the two action runners, because it creates the runners, fills the item and
 * subscribes to the game scene's ActiveChanged event. Unsubscribe removes that handler, and
 * Deinitialize stops the activator.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Controller;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Slots.Common.ShiftedCounter;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot175.Jackpot
{
	internal class Slot175BaseJackpotComponent : TelmeRia.Slot.Components.ListenerSlotComponent
	{
		private const int ShiftDuration = 250;
		/// <summary>
		/// Number of text cells cloned from the sample to build the counting line.
		/// </summary>
		private const int JackpotDigitsBufferSize = 50;
		
		protected readonly TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item.JackpotPanelItem JackpotItem;
        protected ActionActivator ActionActivator;
        protected ActionLauncher ActionLauncher;

        public Slot175BaseJackpotComponent()
        {
	        JackpotItem = new TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item.JackpotPanelItem()
	        {
		        WinAnimations = new List<Monosyne.Components.GameComponent>()
	        };
        }

        public override void Initialize() 
        {
            ActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse) {Action = new EmptyIntervalAction(0)};
            ActionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);

            // all jackpots are same
            var jackpotsRoot = MachineEnvironment.SlotScene.FindById<AbstractNode>("jackpot");
            // Text and counting-line nodes are read from any_jackpot_0 only, while the win
            // animations are looked up directly under the jackpots root.
            var grandJackpot = jackpotsRoot.FindById<AbstractNode>("any_jackpot_0");
	            
            JackpotItem.TextComponent = grandJackpot.FindById<BitmapTextNode>("digital_txt");
            AddWinAnimation(jackpotsRoot, JackpotItem.WinAnimations, "any_jackpot_0_win");
            AddWinAnimation(jackpotsRoot, JackpotItem.WinAnimations, "any_jackpot_0_win_darkness");
            
            var valueText = grandJackpot.FindById<BitmapTextNode>("symbol_txt");
            var valueHolder = grandJackpot.FindById<ContainerNode>("symbol_holder");

            // The counting line is built from clones of symbol_txt placed inside symbol_holder.
            JackpotItem.CountingLine = GetCountingLine(new CellPropsProvider(), valueText, valueHolder);

            // Both source text nodes are hidden once setup is done; GetCountingLine has already
            // cloned the sample by this point.
            valueText.Visible = false;
            JackpotItem.TextComponent.Visible = false;

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        /// <summary>
        /// Makes 50 clones of the sample inside the holder, then sizes the line from the holder's
        /// bounding rect and the sample's rendered line size, with a 250 ms shift step. The method
        /// is virtual so subclasses can build it another way.
        /// </summary>
        protected virtual LineCells GetCountingLine(CellPropsProvider cellPropsProvider, BitmapTextNode sample,
	        ContainerNode holder)
        {
	        var cells = CloningTextFieldFactory.Clone(sample, holder, JackpotDigitsBufferSize);
	        return new LineCells(holder.BoundingRect.Size(), sample.TextLineRenderer.Size, ShiftDuration, cells, cellPropsProvider);
        }

        private void AddWinAnimation(AbstractNode holder, List<Monosyne.Components.GameComponent> animations, string name)
        {
	        // A node that is missing or is not a GameComponent is skipped without error, so
	        // WinAnimations may end up with zero, one or two entries.
	        if (holder.FindById<AbstractNode>(name) is Monosyne.Components.GameComponent animation)
	        {
		        animations.Add(animation);
	        }
        }

        protected virtual void OnActiveChanged(Monosyne.Components.GameComponent pulser) 
        {
		    // Both runners are paused while the scene is inactive and resume when it becomes
		    // active again.
		    ActionActivator.Pause = !pulser.Active;
		    ActionLauncher.Pause = !pulser.Active;
	    }

	    public override void Deinitialize() 
        {
		    ActionActivator?.Stop();
		    base.Deinitialize();
	    }
	    
	    public override void Unsubscribe() 
        {
		    MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
		    base.Unsubscribe();
	    }
    }
}
