/*
 * Maps an inbox data type to a function that creates the IInboxUiControl that shows it.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls;

namespace ZALVETIA.Common.UI.Model.Inbox
{
	public interface IInboxUiControlsMapping
	{
		/// <summary>
		/// The dictionary is exposed as-is, so anyone holding the mapping can add or replace
		/// entries; a type missing from it has no control.
		/// </summary>
		Dictionary<Type, Func<IInboxUiControl>> DataTypeToUi { get; }
	}
}
