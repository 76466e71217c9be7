/*
 * Declares an in-app popup for email entry that returns bool. It raises events on text change, on
 * save (carrying a string) and on close. It toggles general or empty error messages, and exposes a
 * cancellation token.
 */
using System.Threading;

namespace ZALVETIA.Common.UserInterface.Popups.InApp
{
    public interface IEmailRecordInAppPopup : IInAppPopup<bool>
    {
        event System.Action EmailTextChanged;
        event System.Action<string> SaveButtonClicked;

        event System.Action CloseButtonClicked;
		CancellationToken CancellationToken { get; }

        void PostInitialize(string backgroundImageUrl);
        void ErrorMsg_Show();
        void ErrorMsg_Hide();

        void ErrorType_General();
        void ErrorType_Empty();

        void ClosePopup();
    }
}
