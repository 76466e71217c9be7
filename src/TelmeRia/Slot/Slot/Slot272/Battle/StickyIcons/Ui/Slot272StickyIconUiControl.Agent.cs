/*
 * Binds the sticky icon control to its scene nodes and exposes them as simple state switches.
 * InitializeComponents looks up the named nodes by id. Each wrapper method sends one event name
 * from States to the state machine of one node. These methods switch state directly, while the
 * animation methods in the other half of the class play animations through StartActionAsync.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.Ui
{
    public partial class Slot272StickyIconUiControl
    {
        #region UiComponents

        /// <summary>
        /// Node references are filled in by InitializeComponents. _poster and _posterValueTxt are
        /// child nodes found under _postersIcon and _posterValue.
        /// </summary>
        protected ControlNode _postersIcon;

        protected ControlNode _posterValue;

        protected ControlNode _posterSounds;

        protected ControlNode _poster;

        protected BitmapTextNode _posterValueTxt;
        #endregion


        #region Methods

        /// <summary>
        /// Seven wrappers switch the postersIcon node between its hide, appear, animation, win,
        /// small-icon and static states.
        /// </summary>
        public void PostersIcon_Hide()
        {
            _postersIcon.StateMachine.SendEvent(States.Hide);
        }
        public void PostersIcon_Appear()
        {
            _postersIcon.StateMachine.SendEvent(States.Appear);
        }
        public void PostersIcon_AnimAppear()
        {
            _postersIcon.StateMachine.SendEvent(States.AnimAppear);
        }
        public void PostersIcon_Anim()
        {
            _postersIcon.StateMachine.SendEvent(States.Anim);
        }
        public void PostersIcon_Win()
        {
            _postersIcon.StateMachine.SendEvent(States.Win);
        }
        public void PostersIcon_SmallIcon()
        {
            _postersIcon.StateMachine.SendEvent(States.SmallIcon);
        }
        public void PostersIcon_Static()
        {
            _postersIcon.StateMachine.SendEvent(States.Static);
        }
        /// <summary>
        /// Fifteen wrappers pick poster 0 through 14. SetMonsterIdAsync reaches the same names
        /// through animations, building "poster" plus the monster id; for example, id 3 gives
        /// "poster3", the value of States.Poster3.
        /// </summary>
        public void Poster_Poster0()
        {
            _poster.StateMachine.SendEvent(States.Poster0);
        }
        public void Poster_Poster1()
        {
            _poster.StateMachine.SendEvent(States.Poster1);
        }
        public void Poster_Poster2()
        {
            _poster.StateMachine.SendEvent(States.Poster2);
        }
        public void Poster_Poster3()
        {
            _poster.StateMachine.SendEvent(States.Poster3);
        }
        public void Poster_Poster4()
        {
            _poster.StateMachine.SendEvent(States.Poster4);
        }
        public void Poster_Poster5()
        {
            _poster.StateMachine.SendEvent(States.Poster5);
        }
        public void Poster_Poster6()
        {
            _poster.StateMachine.SendEvent(States.Poster6);
        }
        public void Poster_Poster7()
        {
            _poster.StateMachine.SendEvent(States.Poster7);
        }
        public void Poster_Poster8()
        {
            _poster.StateMachine.SendEvent(States.Poster8);
        }
        public void Poster_Poster9()
        {
            _poster.StateMachine.SendEvent(States.Poster9);
        }
        public void Poster_Poster10()
        {
            _poster.StateMachine.SendEvent(States.Poster10);
        }
        public void Poster_Poster11()
        {
            _poster.StateMachine.SendEvent(States.Poster11);
        }
        public void Poster_Poster12()
        {
            _poster.StateMachine.SendEvent(States.Poster12);
        }
        public void Poster_Poster13()
        {
            _poster.StateMachine.SendEvent(States.Poster13);
        }
        public void Poster_Poster14()
        {
            _poster.StateMachine.SendEvent(States.Poster14);
        }
        /// <summary>
        /// Three wrappers switch the price node between hide, show and static.
        /// </summary>
        public void PosterValue_Hide()
        {
            _posterValue.StateMachine.SendEvent(States.Hide);
        }
        public void PosterValue_Show()
        {
            _posterValue.StateMachine.SendEvent(States.Show);
        }
        public void PosterValue_Static()
        {
            _posterValue.StateMachine.SendEvent(States.Static);
        }
        /// <summary>
        /// Three wrappers send the sound node's mute, play0 and play2 events.
        /// </summary>
        public void PosterSounds_Mute()
        {
            _posterSounds.StateMachine.SendEvent(States.Mute);
        }
        public void PosterSounds_Play0()
        {
            _posterSounds.StateMachine.SendEvent(States.Play0);
        }
        public void PosterSounds_Play2()
        {
            _posterSounds.StateMachine.SendEvent(States.Play2);
        }
        #endregion

        #region Constants

        /// <summary>
        /// Event names shared by the wrappers above. The animation names used by the control's
        /// async methods and SetMonsterIdAsync are the same strings.
        /// </summary>
        public static class States
        {
            public const string Hide = "hide";
            public const string Appear = "appear";
            public const string AnimAppear = "animAppear";
            public const string Anim = "anim";
            public const string Win = "win";
            public const string SmallIcon = "smallIcon";
            public const string Static = "static";
            public const string Poster0 = "poster0";
            public const string Poster1 = "poster1";
            public const string Poster2 = "poster2";
            public const string Poster3 = "poster3";
            public const string Poster4 = "poster4";
            public const string Poster5 = "poster5";
            public const string Poster6 = "poster6";
            public const string Poster7 = "poster7";
            public const string Poster8 = "poster8";
            public const string Poster9 = "poster9";
            public const string Poster10 = "poster10";
            public const string Poster11 = "poster11";
            public const string Poster12 = "poster12";
            public const string Poster13 = "poster13";
            public const string Poster14 = "poster14";
            public const string Show = "show";
            public const string Mute = "mute";
            public const string Play0 = "play0";
            public const string Play2 = "play2";
        }

        #endregion
        /// <summary>
        /// The parents must be found before their children, because _poster and _posterValueTxt are
        /// searched under _postersIcon and _posterValue. All fields are set before
        /// base.InitializeComponents runs.
        /// </summary>
        protected override void InitializeComponents()
        {
            _postersIcon = _sceneObject.FindById<ControlNode>("postersIcon");
            _posterValue = _sceneObject.FindById<ControlNode>("posterValue");
            _posterSounds = _sceneObject.FindById<ControlNode>("posterSounds");
            _poster = _postersIcon.FindById<ControlNode>("poster");
            _posterValueTxt = _posterValue.FindById<BitmapTextNode>("posterValueTxt");
            base.InitializeComponents();
        }
    }
}
