/*
 * Groups two empty event types, one raised when the profile edit popup opens and one when it
 * closes.
 */
namespace ZALVETIA.Common.Model.Events
{
    public class UserEditProfile
    {
        public class PopupOpenedEvent { }

        public class PopupClosedEvent { }
    }
}
