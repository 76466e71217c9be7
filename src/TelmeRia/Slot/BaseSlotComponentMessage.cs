/*
 * Base for the messages that CommunicationComponentsManager stores; IsTriggered is true from
 * construction on and only this class can change it.
 */
namespace TelmeRia.Slot
{
    public class BaseSlotComponentMessage
    {
        public bool IsTriggered { get; private set; }
        
        public BaseSlotComponentMessage()
        {
            IsTriggered = true;
        }
    }
}
