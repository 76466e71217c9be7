/*
 * An age gate popup that shows a scrolling reel of ages and reports the chosen one through
 * ConfirmPressed. OnInitialize builds the reel over the age list, places it in the age placeholder
 * and wires scrolling and both buttons. Initialize must then be awaited with an item factory to
 * fill the reel at the placeholder's size. The confirm button is enabled only while a real age,
 * not the "AGE" heading, is selected. It unsubscribes after one press until AgeSelectionPage
 * resets the page. The content state machine switches between the initial, try-again and cooldown
 * pages.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UserInterface.Buttons.Extension;
using Slots.Common.Infra;
using Slots.Common.Scene.Resources;
using Monosyne.Ext;
using XLog;
#pragma warning disable 108

namespace ZALVETIA.Common.UserInterface.Popups.AgeGate
{
    [SceneResource("Popups/AgeGate/scene.object")]
    public class AgeGatePopup :  PopupV3<Unit>
    {
        #region States

        public static class States
        {
            public const string Initial = "initial";
            public const string TryAgain = "try_again";
            public const string Cooldown = "cooldown";
            public const string Dis = "dis";
            public const string Up = "up";
        }

        #endregion

        protected ControlNode _content;
        protected ButtonNode _confirmButton;
        protected ContainerNode _agePlaceholder;
        protected ButtonNode _tryAgainButton;
        protected BitmapTextNode _timer;
        private AgeGatePopupItemsContent _itemsContent;
        private ReelScrollNode _reelScroll;

        public AgeGatePopup(ContainerNode node) : base(node) { }

        /// <summary>
        /// Always answers false to back navigation.
        /// </summary>
        public override bool OnNavigateBack() => false;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // The reel starts on the "AGE" heading entry.
            _itemsContent = new AgeGatePopupItemsContent(AgeGatePopupItemsContent.AgeItem);
            _reelScroll = new ReelScrollNode(Game, _itemsContent);
            _agePlaceholder.AddChild(_reelScroll);
            _reelScroll.Scroll += ReelScrollOnScroll;
            _tryAgainButton.Clicked += TryAgainButtonOnClicked;
            _confirmButton.Clicked += ConfirmButtonOnClicked;
        }
        /// <summary>
        /// Depends on _reelScroll created in OnInitialize, so it cannot run before initialization.
        /// </summary>
        public Task Initialize(Func<Task<TextScrollNode>> ageItemFactory) =>
            _reelScroll.InitializeReelScroll(ageItemFactory,_agePlaceholder.BoundingRect.Size());

        private void TryAgainButtonOnClicked()
        {
            AgeSelectionPage();
        }

        public void ClosePopup() => Close();

        public Action<string> ConfirmPressed;

        private void ConfirmButtonOnClicked()
        {
            // Unsubscribes first so that a second press cannot raise ConfirmPressed again;
            // AgeSelectionPage subscribes the handler anew.
            _confirmButton.Clicked -= ConfirmButtonOnClicked;
            ConfirmPressed?.Invoke(_reelScroll.SelectedName);
        }

        private void ReelScrollOnScroll(Vector2D obj)
        {
            // Any selection other than the "AGE" heading, for example "18", enables the confirm
            // button.
            if (_reelScroll.SelectedName != AgeGatePopupItemsContent.AgeItem)
            {
                ConfirmButton_Up();
            }
            else
            {
                ConfirmButton_Dis();
            }
        }
        
        public void AgeSelectionPage()
        {
            // Index 0 is the "AGE" heading, so the reel returns to it and the confirm button is
            // disabled to match.
            _reelScroll.ScrollTo(0);
            ConfirmButton_Dis();
            _confirmButton.Clicked += ConfirmButtonOnClicked;
            Content_Initial();
        }

        public void TryAgainPage()
        {
            Content_TryAgain();
        }

        public void CooldownPage(TimeSpan timeSpan)
        {
            // Sends the cooldown event only when the content is not already in that state, so
            // repeated calls just refresh the timer text.
            if (_content.GetActiveStateId() != States.Cooldown)
            {
                Content_Cooldown();
            }
            
            _timer.TextRenderer.Text = timeSpan.ToTimeString();
        }
        
        #region SceneUtils
        
        public void Content_Initial()
        {
            _content.StateMachine.SendEvent(States.Initial);
        }
        public void Content_TryAgain()
        {
            _content.StateMachine.SendEvent(States.TryAgain);
        }
        public void Content_Cooldown()
        {
            _content.StateMachine.SendEvent(States.Cooldown);
        }
        public void ConfirmButton_Dis()
        {
            _confirmButton.StateMachine.SendEvent(States.Dis);
        }
        public void ConfirmButton_Up()
        {
            _confirmButton.StateMachine.SendEvent(States.Up);
        }
        public void TryAgainButton_Up()
        {
            _tryAgainButton.StateMachine.SendEvent(States.Up);
        }
        
        #endregion
        
        protected override void InitializeComponents()
        {
            _content = _sceneObject.FindById<ControlNode>("Content");
            _confirmButton = _content.FindById<ButtonNode>("ConfirmButton");
            _agePlaceholder = _content.FindById<ContainerNode>("AgePlaceholder");
            _tryAgainButton = _content.FindById<ButtonNode>("TryAgainButton");
            _timer = _content.FindById<BitmapTextNode>("timer");

            base.InitializeComponents();
        }
    }
}
