/*
 * Shows the total win in the footer during regular free spins and after an explode animation. Run
 * picks the amount: FreeSpinsAmount in regular free spins, or the response win after an explode
 * animation; otherwise it returns. It shows the amount only when the response has a win or a
 * free-spin minimal win. StartDigitAnimation skips an unchanged amount, flags an x8 win on the
 * extra field, and writes the comma-separated amount to the footer.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.EventArgs.SpinResult;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Extensions;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene.V3;
using Slots.Common;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot138
{
	internal class Slot138TotalWinAnimationComponent : TotalWinAnimationComponent
	{
		/// <summary>
		/// The multiple of total bet at which the total bonus win field gets its x8 state.
		/// </summary>
		private const int X8Win = 8;
		private const string X8WinState = "x8";
		
		private readonly Slot138ExplodeAnimationHelper _explodeAnimationHelper;
		private ControlNode _additionalWinField;
		

		public Slot138TotalWinAnimationComponent (FooterComponent footerComponent, Slot138ExplodeAnimationHelper explodeAnimationHelper)
			: base (footerComponent)
		{
			_explodeAnimationHelper = explodeAnimationHelper;
		}

		public override void Initialize()
		{
			base.Initialize();
			_additionalWinField = MachineEnvironment.SlotScene.BfSearch<ControlNode> ("total_bonus_win");
		}

		protected override void StartDigitAnimation (long winAmount)
		{
			// An amount equal to the last one shown is not redrawn.
			if (Footer == null || _currentTotalWin == winAmount)
			{
				return;
			}

			// For example, with a total bet of 50, a win of 400 or more posts the x8 state.
			if (IsX8Win())
			{
				_additionalWinField.PostStateMachineEvent(X8WinState);
			}

			// In regular free spins the text goes to TotalWinText. Otherwise it goes to WinText,
			// which requires the footer to be a Slot138Footer.
			_currentTotalWin = winAmount;
			
			(_slotState.IsRegularFreespins ? Footer.TotalWinText : ((Slot138Footer)Footer).WinText).GetFormattedTextLine().Text = winAmount.ToCommaSeparatedString();
			Footer.SetWin (winAmount);
		}

		private bool IsX8Win()
		{
			var response = GameStateMachine.Stop.CurrentResponse;
			return response.WinAmount >= response.GetTotalBet() * X8Win;
		}
		
		public override void Run (Awaiter<bool> awaiter)
		{
			var response = GameStateMachine.Stop.CurrentResponse;

			if (response == null)
			{
				return;
			}

			long winAmount;

			// Regular free spins take precedence over the explode check.
			if (_slotState.IsRegularFreespins)
			{
				winAmount = FreeSpinsAmount;
			} 
			else if (_explodeAnimationHelper.IsExplodeAnimation())
			{
				// Zeroing the last shown amount lets an explode win equal to the previous total
				// still pass the unchanged-amount check.
				_currentTotalWin = 0;
				winAmount = response.WinAmount;
			}
			else
			{
				return;
			}

			// If there is neither a win nor a free-spin minimal win, the footer is left as it is.
			if (response.WinAmount > 0 || response.FreeSpinsMinimalWin > 0)
			{
				StartDigitAnimation (winAmount);
			}
		}
	}
}
