/*
 * Converts local notification messages to and from Android Bundles so they can travel as intent
 * extras, using the same six keys both ways; a null input gives null in either direction.
 */
using System;
using Android.OS;
using Slots.Common.Notifications.Local;

namespace Slots.Android.Notifications
{
    public static class LocalNotificationMessageExtensions
    {
        public static Bundle ToBundle(this LocalNotificationMessage message)
        {
            if (message == null)
                return null;

            var bundle = new Bundle();
            bundle.PutString("Title", message.Title);
            bundle.PutStringArray("Message", message.Messages);
            bundle.PutInt("messagetype", message.MessageTypeIndex);
            bundle.PutString("p1", message.P1);
            bundle.PutInt("customMessageSize", message.CustomMessageSizeIndex);
            bundle.PutString("customMessageContentName", message.CustomMessageContentName);

            return bundle;
        }

        public static LocalNotificationMessage ToNotificationMessage(this Bundle bundle)
        {
            if (bundle == null)
                return null;

            // Missing entries fall back to defaults: empty title, message array and content name,
            // Undefined type, Regular size and a null P1, so a bundle lacking every key still
            // yields a message.
            var title = bundle.GetString("Title") ?? String.Empty;
            var messages = bundle.GetStringArray("Message") ?? new string[0];
            // ContainsKey is checked first because GetInt returns 0 for an absent key, which is
            // not necessarily the default enum value.
            int messagetype = bundle.ContainsKey("messagetype") ? bundle.GetInt("messagetype") : (int)LocalMessageType.Undefined;
            string p1 = bundle.GetString("p1");
            int customMessageSize = bundle.ContainsKey("customMessageSize") ? bundle.GetInt("customMessageSize") : (int)CustomMessageSize.Regular;
            string customMessageContentName = bundle.GetString("customMessageContentName") ?? String.Empty;

            return new LocalNotificationMessage(title,
                                                messages,
                                                (LocalMessageType)messagetype,
                                                (CustomMessageSize)customMessageSize,
                                                customMessageContentName)
            {
                P1 = p1
            };
        }


    }
}
