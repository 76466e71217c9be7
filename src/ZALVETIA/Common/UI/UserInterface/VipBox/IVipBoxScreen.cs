/*
 * VIP box chat screen contract that completes with a Unit result. It reports sent text through
 * SendMessageBtnClicked, shows the manager's name, photo and status, and adds or updates messages
 * by id.
 */
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface;
using Monosyne;
using Slots.Common;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.VipBox
{
    public interface IVipBoxScreen : IContentViewWithResult<Unit>, IDisposable
    {        
        event Action<string> SendMessageBtnClicked;

        void SetManager(string name, string photoUrl, string status);

        Task AddChatMessageAsync(string id, string text, VipBoxMessageType messageType);

        /// <summary>
        /// oldId finds the message and newId replaces its id, together with new text and a
        /// not-delivered flag.
        /// </summary>
        void UpdateMessage(string oldId, string newId, string text, bool notDelivered);
    }

    public enum VipBoxMessageType
    {
        User,
        Manager,
        NotDelivered
    }
}
