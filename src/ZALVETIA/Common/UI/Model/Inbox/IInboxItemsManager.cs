/*
 * Gives asynchronous access to inbox entities of one type T, which must implement IInboxEntity.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common.Entities.Inbox;

namespace ZALVETIA.Common.UI.Model.Inbox
{
	public interface IInboxItemsManager<T> where T : IInboxEntity
	{
		/// <summary>
		/// Returns a List, so callers get a collection they can change.
		/// </summary>
		Task<List<T>> GetItemsAsync();
		Task UpdateItemsAsync();
	}
}
