
/*
 * Speech bubble contract in which Show and Hide both take a sleeping-mood flag, while
 * UpdateMessage takes only the text.
 */
namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    public interface IPetBubbleChat
    {
        void UpdateMessage(string message);
        void Show(string message, bool isSleepingMood);
        void Hide(bool isSleepingMood);
    }
}
