/*
 * Creates the inbox handling strategy that fits one inbox entity.
 */
using Slots.Common.Entities.Inbox;

namespace ZALVETIA.Common.UI.Model.Inbox
{
	public interface IListItemHandlingStrategiesFactory
	{
		IInboxItemHandlingStrategy CreateInboxItemHandlingStrategy(IInboxEntity inboxEntity);
	}
}
