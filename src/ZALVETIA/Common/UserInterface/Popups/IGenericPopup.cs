/*
 * Declares a disposable generic popup with a bool result. It is configured by chained With calls,
 * each returning the popup, and it exposes a HasNoChoices flag.
 */
using System;
using Monosyne;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups
{
	public interface IGenericPopup : IPopupV3<bool>, IDisposable
	{
		IGenericPopup WithTitle(string title);
        /// <summary>
        /// The params arrays let WithText and WithButtons take any number of strings in one call,
        /// such as two button labels.
        /// </summary>
        IGenericPopup WithText(params string[] lines);
        IGenericPopup WithButtons(params string[] buttons);
        IGenericPopup WithoutCloseButton();
        IGenericPopup WithoutButtons();
        IGenericPopup WithSpecialSupport();
        bool HasNoChoices { get;}
    }
}
