namespace Slots.Common.Notifications.Local
{
    /// <summary>
    /// A reminder the device shows by itself; each delivery shows the next of its texts.
    /// </summary>
    public class LocalNotificationMessage
    {
        public LocalNotificationMessage(string title, string[] messages, LocalMessageType messageType,
            CustomMessageSize customMessageSize, string customMessageContentName)
        {
            Title = title;
            Messages = messages;
            MessageType = messageType;
            CustomMessageSize = customMessageSize;
            CustomMessageContentName = customMessageContentName;
        }

        public string Title { get; }

        public string[] Messages { get; }

        public LocalMessageType MessageType { get; }

        public int MessageTypeIndex => (int)MessageType;

        public CustomMessageSize CustomMessageSize { get; }

        public int CustomMessageSizeIndex => (int)CustomMessageSize;

        /// <summary>The drawable shown in the custom layout.</summary>
        public string CustomMessageContentName { get; }

        /// <summary>A parameter passed back to the game when the reminder is opened.</summary>
        public string P1 { get; set; }
    }
}
