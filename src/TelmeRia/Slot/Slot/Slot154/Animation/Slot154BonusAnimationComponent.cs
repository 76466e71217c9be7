/*
 * Bonus animation for Slot154. Bonus room 16 gets an empty zero-length action. Every other room
 * plays the base "repeated" bonus line action over the response's view reels and win lines,
 * highlighting the machine's bonus icons.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot144;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot154.Animation
{
	internal class Slot154BonusAnimationComponent : Slot144BonusAnimationComponent
	{
		private const int BreakingTilesBonusRoom = 16;

		public Slot154BonusAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
		{
		}

		protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse response)
		{
			if (response.BonusRoom == BreakingTilesBonusRoom)
			{
				// The zero-duration empty action finishes at once, so this room adds no line
				// animation to the sequence.
				return new EmptyIntervalAction(0);
			}
		    return new BonusLineAction(MachineEnvironment.ReelEngine, response.ViewReels,
		        response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), "repeated",
		        GetRegularSoundModel().GetWinSound(), MachineEnvironment.SlotParams.BonusIcons.Select(icon => icon.IconIndex).ToList());
        }
	}
}
