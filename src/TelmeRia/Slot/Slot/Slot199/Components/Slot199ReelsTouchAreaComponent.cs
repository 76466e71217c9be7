/*
 * In a multi-engine environment, builds the cheat-area placeholder name by filling the first slot
 * params' icons holder name format with the cheat icon holder index; any other environment uses
 * the base template.
 */
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.Components;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
	internal class Slot199ReelsTouchAreaComponent : MultiEngineReelsTouchAreaComponent
	{
		protected override string CheatAreaPlaceholderTemplate
		{
			get
			{
				if (MachineEnvironment is MultiEngineMachineEnvironment environment)
				{
					return string.Format(environment.MultiSlotParams.Params[0].ResourceConvention.IconsHolderName,
										 _cheatIconHolderIndex);
				}

				return base.CheatAreaPlaceholderTemplate;
			}
		}

		public Slot199ReelsTouchAreaComponent(int cheatIconHolderIndex) : base(cheatIconHolderIndex)
		{
		}
	}
}
