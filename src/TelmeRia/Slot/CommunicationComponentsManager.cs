/*
 * Static, process-wide store where slot components leave named messages for one another, plus a
 * flag that gates the next component. SendMessage keeps the first message for each name and
 * ignores later ones until ClearMessages empties the store; GetMessage returns null for unknown
 * names.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot
{
    public static class CommunicationComponentsManager
    {
        private static readonly Dictionary<string, BaseSlotComponentMessage> _dictionary = new Dictionary<string, BaseSlotComponentMessage>();
        /// <summary>
        /// Starts false and becomes true only through ClearMessages; DisableRunComponents sets it
        /// back to false.
        /// </summary>
        public static bool CanRunNextComponent { get; private set; }

        public static void SendMessage(string messageName, BaseSlotComponentMessage baseSlotComponentMessage)
        {
            if (!_dictionary.ContainsKey(messageName))
            {
                _dictionary.Add(messageName, baseSlotComponentMessage);
            }
        }

        public static BaseSlotComponentMessage GetMessage(string messageName)
        {
            _dictionary.TryGetValue(messageName, out var message);
            return message;
        }

        public static void DisableRunComponents()
        {
            CanRunNextComponent = false;
        }

        public static void ClearMessages()
        {
            _dictionary.Clear();
            CanRunNextComponent = true;
        }
    }
}
