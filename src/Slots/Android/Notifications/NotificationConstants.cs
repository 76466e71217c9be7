/*
 * Holds push-related action and class names written with a @PACKAGE_NAME@ placeholder, which each
 * getter replaces with the running app's package name.
 */
using Android.Content;

namespace Slots.Android.Notifications
{
    public static class NotificationConstants
    {
        // handler actions
        public const string IntentPushRegistered = "@PACKAGE_NAME@.intent.PUSH_REGISTERED";

        public const string IntentPushMessage = "@PACKAGE_NAME@.intent.PUSH_RECEIVED";

        public const string NotificationIntentClass = "@PACKAGE_NAME@.BrivaRix";

        public static string GetIntentPushRegistered(Context context)
        {
            // Every occurrence is replaced, e.g. package com.example.game gives
            // com.example.game.intent.PUSH_REGISTERED.
            return IntentPushRegistered.Replace("@PACKAGE_NAME@", context.PackageName);
        }

        public static string GetIntentPushMessage(Context context)
        {
            return IntentPushMessage.Replace("@PACKAGE_NAME@", context.PackageName);
        }

        public static string GetNotificationIntentClass(Context context)
        {
            return NotificationIntentClass.Replace("@PACKAGE_NAME@", context.PackageName);
        }
    
    }       
}
