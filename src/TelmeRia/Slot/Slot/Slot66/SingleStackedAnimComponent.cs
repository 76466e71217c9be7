/*
 * Wraps a stacked-animation component of type T and reduces a spin's super stacks to a single
 * stack. Load, Initialize, Unload and Dispose are passed straight on to the wrapped instance, and
 * Load also keeps the load context for later. Run reads superStacks from that context's spin
 * result. When there is more than one stack, it looks each stack's lead icon up in the paytable
 * and keeps only the stack whose icon pays the most.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.Stack;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot66
{
	class SingleStackedAnimComponent<T> : TelmeRia.Slot.Components.SlotComponent, TelmeRia.Slot.Components.IRunnerComponent where T : StackedAnimationComponent, new()
	{
		private LoadContext _loadContext;

		/// <summary>
		/// The new() constraint lets each wrapper build its own T instance while its fields are
		/// being initialized.
		/// </summary>
		private StackedAnimationComponent _stackedAnimComponent = new T();

		public override void Load(LoadContext context)
		{
			// Run reads the spin result through this stored context, so Load must be called before
			// Run.
			_loadContext = context;

			_stackedAnimComponent.Load(context);
			_stackedAnimComponent.SetGameEnvironment(MachineEnvironment);
		}

		public override void Initialize()
		{
			_stackedAnimComponent.Initialize();
		}

		public override void Unload(LoadContext context)
		{
			_stackedAnimComponent.Unload(context);
		}

		public void Run(Awaiter<bool> awaiter)
		{
			if (this._loadContext != null &&
				this._loadContext.ResponseWrapper != null &&
				this._loadContext.ResponseWrapper.SpinResult != null &&
				this._loadContext.ResponseWrapper.SpinResult.superStacks != null)
			{
				var stacks = this._loadContext.ResponseWrapper.SpinResult.superStacks;
				// With zero or one stack there is nothing to choose between, so the list is left
				// as it is.
				if (stacks.Count > 1)
				{
					this.CorrectSuperStack(stacks);
				}
			}
		}



		private void CorrectSuperStack(List<SuperStack> superStacks)
		{
			var maxCountIcon = GetIconPattern(superStacks);

			RemoveUncorrectStacks(superStacks, maxCountIcon);
		}

		/// <summary>
		/// Each stack's paytable entry is compared by the last value in its prizes list. Because
		/// the comparison is a strict greater-than, the first of two equal entries wins. Stacks
		/// whose lead id is not in the paytable are skipped.
		/// </summary>
		private PaytableItem GetIconPattern(List<SuperStack> superStacks)
		{
			PaytableItem icon = null;

			foreach (var stack in superStacks)
			{
				var item = this._loadContext.ResponseWrapper.GameResponse.payTable.Find(x => x.id == stack.leadIconId);
				if (item != null)
				{
					if (icon == null)
						icon = item;
					else if (item != null && item.prizes[item.prizes.Count - 1] > icon.prizes[icon.prizes.Count - 1])
						icon = item;
				}
			}

			return icon;
		}

		private void RemoveUncorrectStacks(List<SuperStack> superStacks, PaytableItem maxCountIcon)
		{
			// Find returns the first stack with the winning lead id. For lead ids 5 and 7 whose
			// last prizes are 100 and 250, only the stack for 7 is kept. Any later stack with the
			// same id is also removed.
			var maxStack = superStacks.Find(x => x.leadIconId == maxCountIcon.id);
			// Walking the list backwards means RemoveAt never shifts an index the loop has not
			// reached yet.
			for (int i = superStacks.Count - 1; i >= 0; i--)
			{
				if (superStacks[i] != maxStack)
					superStacks.RemoveAt(i);
			}
		}

		public override void Dispose()
		{
			_stackedAnimComponent.Dispose();
			base.Dispose();
		}
	}
}
