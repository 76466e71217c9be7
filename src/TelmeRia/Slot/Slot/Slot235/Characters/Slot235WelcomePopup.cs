/*
 * Three-page welcome popup (pages 0 to LastPage) that moves to the next page on the skip button or
 * when the voice-over event for the current page arrives, and closes when advanced past the last
 * page. Init wires both triggers and posts "show", and Close detaches the button handler before
 * the base close.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.StartSlot.V3;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Shared;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    public class Slot235WelcomePopup : StartSlotPopup
    {
        private const int LastPage = 2;

        private int _currentPage;
        private AbstractButtonNode _skipButton;
        private ControlNode _page;

        public Slot235WelcomePopup(ContainerNode node) : base(node)
        {
        }

        public override void Init(string animName, bool isPossibleClose)
        {
            _page = _sceneObject.FindById<ControlNode>("page");
            // Adds one filter per page, 0 through 2; copying the loop variable into pageId gives
            // each lambda its own page number.
            for (int i = 0; i <= LastPage; i++)
            {
                var pageId = i;
                _page.EventFilters.Add(new EventFilterByEventName($"vo_{pageId}", () => OnVoiceOver(pageId)));
            }

            _skipButton = _sceneObject.FindById<AbstractButtonNode>("skip_button");
            _skipButton.Clicked += GoToNextPage;
            _sceneObject.PostStateMachineEvent("show");
        }

        private void OnVoiceOver(int id)
        {
            // A voice-over event for a page already skipped is ignored, so a page is never
            // advanced twice; example: skip moves from 0 to 1, then vo_0 arrives and does nothing.
            if (_currentPage == id)
            {
                GoToNextPage();
            }
        }

        private void GoToNextPage()
        {
            if (_currentPage >= LastPage)
            {
                Close(Unit.Nothing);
                return;
            }

            // The pre-increment posts the new page, so moving from page 0 posts page_1.
            _page.PostStateMachineEvent($"page_{++_currentPage}");
        }

        public override void Close(Unit result)
        {
            // Guards against a close before Init has found the skip button.
            if (_skipButton != null)
            {
                _skipButton.Clicked -= GoToNextPage;
            }

            base.Close(result);
        }
    }
}
