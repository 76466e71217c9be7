/*
 * Advertising button whose availability can only be set, never read, through this interface; it
 * raises a click event and shows a remaining-time value.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.Advertising
{
	public interface IAdvertisingButtonUiControl
	{
		bool IsAvailable { set; }
		event Action AdvertisingButtonClicked;
		void UpdateTimer(TimeSpan timeSpan);
	}
}
