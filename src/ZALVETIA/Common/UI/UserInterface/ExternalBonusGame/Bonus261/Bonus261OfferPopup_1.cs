/*
 * A popup that shows a running total and the pick amount for the next round, plays a sound cue for
 * that round, and closes with a result saying whether the offer was taken. InitializeComponents
 * looks up the scene nodes by id, and OnInitialize wires the two buttons to handlers that close
 * the popup. A caller sets the total with SetTotalWin and the amount and round with
 * SetNextRoundPickAmount. The player's click then ends the popup with IsAccepted true for "take
 * offer" or false for "keep going".
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus261
{
    [DynamicSceneResource(@"SlotBonuses/Bonus{261}/OfferBonusPopup.object")]
    public class Bonus261OfferPopup : PopupV3Layout<Bonus261OfferPopupResult>
    {
        /// <summary>
        /// These constants hold the same event names that the methods below send as string
        /// literals, so renaming a state in the scene means changing both places.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            public const string Mute = "mute";
            public const string Choose1 = "choose_1";
            public const string Choose2 = "choose_2";
            public const string Choose3 = "choose_3";
            public const string Choose4 = "choose_4";
            public const string Choose5 = "choose_5";
            public const string Choose6 = "choose_6";
        }

        protected BitmapTextNode _totalwin_text;
        protected ButtonNode _take_offer_button;
        protected ButtonNode _keep_going_button;
        protected BitmapTextNode _amount_txt;
        protected ControlNode _sound_choose;
        
        public Bonus261OfferPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            // The base initialization runs first, and the handlers are attached after it; the
            // buttons are the nodes found in InitializeComponents and must be non-null here.
            base.OnInitialize();

            _take_offer_button.Clicked += OnAcceptButtonClicked;
            _keep_going_button.Clicked += OnDeclineButtonClicked;
        }

        private void OnAcceptButtonClicked()
        {
            // Taking the offer closes the popup with IsAccepted = true.
            Close(new Bonus261OfferPopupResult(true));
        }

        private void OnDeclineButtonClicked()
        {
            // Keeping going closes the popup with IsAccepted = false, so the caller can continue
            // the bonus.
            Close(new Bonus261OfferPopupResult(false));
        }

        public void SetTotalWin(long value)
        {
            _totalwin_text.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        /// <summary>
        /// The amount is written before the sound cue is triggered, so the number is already set
        /// when the round's sound state begins.
        /// </summary>
        public void SetNextRoundPickAmount(int round, int amount)
        {
            _amount_txt.TextRenderer.Number = amount;
            PlayOfferSound(round);
        }

        private void PlayOfferSound(int round)
        {
            // Only rounds 1 to 6 map to a sound event; any other round, such as 0 or 7, plays
            // nothing, while the amount is still shown.
            switch (round)
            {
                case 1:
                    SoundChoose_Choose1();
                    break;
                case 2:
                    SoundChoose_Choose2();
                    break;
                case 3:
                    SoundChoose_Choose3();
                    break;
                case 4:
                    SoundChoose_Choose4();
                    break;
                case 5:
                    SoundChoose_Choose5();
                    break;
                case 6:
                    SoundChoose_Choose6();
                    break;
            }
        }

        public void TakeOfferButton_Up()
        {
            // This sends "up" to the button's own state machine; it does not close the popup or
            // raise Clicked.
            _take_offer_button.StateMachine.SendEvent("up");
        }

        public void KeepGoingButton_Up()
        {
            _keep_going_button.StateMachine.SendEvent("up");
        }

        public void SoundChoose_Mute()
        {
            // Sending "mute" to the same node that receives the choose_N events silences the round
            // cue.
            _sound_choose.StateMachine.SendEvent("mute");
        }
        public void SoundChoose_Choose1()
        {
            _sound_choose.StateMachine.SendEvent("choose_1");
        }
        public void SoundChoose_Choose2()
        {
            _sound_choose.StateMachine.SendEvent("choose_2");
        }
        public void SoundChoose_Choose3()
        {
            _sound_choose.StateMachine.SendEvent("choose_3");
        }
        public void SoundChoose_Choose4()
        {
            _sound_choose.StateMachine.SendEvent("choose_4");
        }
        public void SoundChoose_Choose5()
        {
            _sound_choose.StateMachine.SendEvent("choose_5");
        }
        public void SoundChoose_Choose6()
        {
            _sound_choose.StateMachine.SendEvent("choose_6");
        }

        /// <summary>
        /// Ids are looked up directly under the scene object and must match the scene file; the
        /// base call comes last, after the fields are assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _totalwin_text = _sceneObject.FindById<BitmapTextNode>("totalwin_text");
            _take_offer_button = _sceneObject.FindById<ButtonNode>("take_offer_button");
            _keep_going_button = _sceneObject.FindById<ButtonNode>("keep_going_button");
            _amount_txt = _sceneObject.FindById<BitmapTextNode>("amount_txt");
            _sound_choose = _sceneObject.FindById<ControlNode>("sound_choose");

            base.InitializeComponents();
        }
    }

    /// <summary>
    /// Result passed to Close; IsAccepted is true for "take offer" and false for "keep going".
    /// </summary>
    public class Bonus261OfferPopupResult
    {
        public bool IsAccepted { get; set; }

        public Bonus261OfferPopupResult(bool isAccepted)
        {
            IsAccepted = isAccepted;
        }
    }
}
