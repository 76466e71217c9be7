/*
 * Has no data and only an empty constructor, so only its type distinguishes it.
 */
namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox
{
    public class InboxUpdateAcceptAllEvent
    {
        public InboxUpdateAcceptAllEvent()
        {


        }
    }
}
