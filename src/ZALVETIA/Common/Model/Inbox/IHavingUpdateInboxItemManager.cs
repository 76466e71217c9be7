/*
 * Exposes a parameterless Updated event for inbox item managers.
 */
using System;

namespace ZALVETIA.Common.Model.Inbox
{
    public interface IHavingUpdateInboxItemManager
    {
        event Action Updated;
    }
}
