/*
 * An email entry popup built on the Infinity Challenge mission popup. It raises an event when the
 * text changes and another with the entered string when save is clicked.
 */
using Slots.Common.StagesBase;
using System;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Mission;
using Monosyne;
using Slots.Common.Navigation;

namespace ZALVETIA.Common.UI.UserInterface
{
	public interface IFillEmailPopup : IInfinityChallengeMissionPopup
	{
		event Action EmailTextChanged;
		event Action<string> SaveButtonClicked;

		/// <summary>
		/// Position has both a getter and a setter, so callers can move the popup.
		/// </summary>
		Vector2D Position { get; set; }

		/// <summary>
		/// Hides the email warning message; ErrorMsg_EmailWarningShow below shows it again.
		/// </summary>
		void ErrorMsg_EmailWarningHide();

		void ErrorMsg_EmailWarningShow();

		void ClosePopup();
	}
}
