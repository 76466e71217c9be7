namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
    using ZALVETIA.Common.UI.UserInterface.Popups;
    using ZALVETIA.Common.UI.UserInterface.Snaps.AlbumCompletePopup;
    using ZALVETIA.Common.UI.UserInterface.Snaps.Models;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Binds this control to the album-complete scene resource; every id looked up in
    /// InitializeComponents and InitializePopupPhotos must exist in that scene.
    /// </summary>
    [SceneResource("Snaps/AlbumComplete/scene.object")]
    public class SnapsAlbumCompletePopupUiControl : PopupV3Layout<SnapsPopUpScreenResult>
    {
        /// <summary>
        /// Event names sent to the scene state machines; the strings must match the event names
        /// defined in the scene, including the "dismis" spelling, or SendEvent targets an event the
        /// scene does not define.
        /// </summary>
        public static class States
        {
            public const string Hide = "hide";
            public const string Intro = "intro";
            public const string Static = "static";
            public const string Outro = "outro";
            public const string Up = "up";
            public const string Dismis = "dismis";
        }
        #region [ Typed Fields ]
        /// <summary>
        /// Built once in OnInitialize, ordered holder1 first to holder16 last, so index i maps to
        /// scene node "holder" + (i + 1).
        /// </summary>
        private SnapsAlbumCompletePopupPhoto[] _photos;

        #endregion

        #region [ UI Fields ]

        /// <summary>The root state machine.</summary>
        protected ControlNode _albumCompleteStates;

        /// <summary>Path: ControlNode coinsAnimationHolder</summary>
        protected ControlNode _coinsAnimationHolder;

        /// <summary>Path: albumCompleteStates → ControlNode particlesState</summary>
        protected ControlNode _particlesState;

        /// <summary>Path: albumCompleteStates → RenderStatesNode popupBackgroundHolder</summary>
        protected RenderStatesNode _popupBackgroundHolder;

        /// <summary>Path: albumCompleteStates → RenderStatesNode popupTitleBackgroundHolder</summary>
        protected RenderStatesNode _popupTitleBackgroundHolder;

        /// <summary>Path: albumCompleteStates → RenderStatesNode popupTitleTextHolder</summary>
        protected RenderStatesNode _popupTitleTextHolder;

        /// <summary>Path: albumCompleteStates → ControlNode photoStates</summary>
        protected ControlNode _photoStates;

        /// <summary>Path: albumCompleteStates → ButtonNode claimButton</summary>
        protected ButtonNode _claimButton;

        /// <summary>Path: albumCompleteStates → LinearLayoutGroupNode albumReward</summary>
        protected LinearLayoutGroupNode _albumReward;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder10</summary>
        protected ContainerNode _holder10;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder9</summary>
        protected ContainerNode _holder9;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder8</summary>
        protected ContainerNode _holder8;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder16</summary>
        protected ContainerNode _holder16;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder12</summary>
        protected ContainerNode _holder12;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder11</summary>
        protected ContainerNode _holder11;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder14</summary>
        protected ContainerNode _holder14;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder13</summary>
        protected ContainerNode _holder13;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder15</summary>
        protected ContainerNode _holder15;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder2</summary>
        protected ContainerNode _holder2;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder4</summary>
        protected ContainerNode _holder4;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder1</summary>
        protected ContainerNode _holder1;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder3</summary>
        protected ContainerNode _holder3;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder5</summary>
        protected ContainerNode _holder5;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder7</summary>
        protected ContainerNode _holder7;

        /// <summary>Path: albumCompleteStates → photoStates → ContainerNode holder6</summary>
        protected ContainerNode _holder6;

        /// <summary>Path: albumCompleteStates → photoStates → holder10 → ContainerNode frame</summary>
        protected ContainerNode _holder10frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder9 → ContainerNode frame</summary>
        protected ContainerNode _holder9frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder8 → ContainerNode frame</summary>
        protected ContainerNode _holder8frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder16 → ContainerNode frame</summary>
        protected ContainerNode _holder16frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder12 → ContainerNode frame</summary>
        protected ContainerNode _holder12frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder11 → ContainerNode frame</summary>
        protected ContainerNode _holder11frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder14 → ContainerNode frame</summary>
        protected ContainerNode _holder14frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder13 → ContainerNode frame</summary>
        protected ContainerNode _holder13frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder15 → ContainerNode frame</summary>
        protected ContainerNode _holder15frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder2 → ContainerNode frame</summary>
        protected ContainerNode _holder2frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder4 → ContainerNode frame</summary>
        protected ContainerNode _holder4frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder1 → ContainerNode frame</summary>
        protected ContainerNode _holder1frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder3 → ContainerNode frame</summary>
        protected ContainerNode _holder3frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder5 → ContainerNode frame</summary>
        protected ContainerNode _holder5frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder7 → ContainerNode frame</summary>
        protected ContainerNode _holder7frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder6 → ContainerNode frame</summary>
        protected ContainerNode _holder6frame;

        /// <summary>Path: albumCompleteStates → photoStates → holder10 → ContainerNode photo</summary>
        protected ContainerNode _holder10photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder9 → ContainerNode photo</summary>
        protected ContainerNode _holder9photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder8 → ContainerNode photo</summary>
        protected ContainerNode _holder8photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder16 → ContainerNode photo</summary>
        protected ContainerNode _holder16photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder12 → ContainerNode photo</summary>
        protected ContainerNode _holder12photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder11 → ContainerNode photo</summary>
        protected ContainerNode _holder11photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder14 → ContainerNode photo</summary>
        protected ContainerNode _holder14photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder13 → ContainerNode photo</summary>
        protected ContainerNode _holder13photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder15 → ContainerNode photo</summary>
        protected ContainerNode _holder15photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder2 → ContainerNode photo</summary>
        protected ContainerNode _holder2photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder4 → ContainerNode photo</summary>
        protected ContainerNode _holder4photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder1 → ContainerNode photo</summary>
        protected ContainerNode _holder1photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder3 → ContainerNode photo</summary>
        protected ContainerNode _holder3photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder5 → ContainerNode photo</summary>
        protected ContainerNode _holder5photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder7 → ContainerNode photo</summary>
        protected ContainerNode _holder7photo;

        /// <summary>Path: albumCompleteStates → photoStates → holder6 → ContainerNode photo</summary>
        protected ContainerNode _holder6photo;

        #endregion

        /// <summary>The holder for all coin animations separated from the popup as some of them have their own bg and need to overlap popup.</summary>
        public ContainerNode CoinsAnimationHolder => _coinsAnimationHolder;

        /// <summary>The <see cref="RenderStatesNode"/> containing the popup background image.</summary>
        public ContainerNode PopupBackgroundHolder => _popupBackgroundHolder;

        /// <summary>The <see cref="LinearLayoutGroupNode"/> containing the popup reward's icons.</summary>
        public LinearLayoutGroupNode BenefitsIconsHolder => _albumReward;

        /// <summary>The <see cref="RenderStatesNode"/> containing the popup title's bitmap text.</summary>
        public ContainerNode PopupTitleTextHolder => _popupTitleTextHolder;

        /// <summary>The <see cref="RenderStatesNode"/> containing the Popup title background.</summary>
        public ContainerNode PopupTitleBackgroundHolder => _popupTitleBackgroundHolder;

        /// <summary>
        /// Exposes the photo slots in holder order; index 0 is holder1 and index 15 is holder16.
        /// This is null until OnInitialize has run.
        /// </summary>
        public IReadOnlyList<SnapsAlbumCompletePopupPhoto> Photos
        {
            get { return _photos; }
        }

        /// <summary>
        /// Forwards subscriptions straight to the claim button, so _claimButton must be resolved in
        /// InitializeComponents before anyone subscribes.
        /// </summary>
        public event Action ClaimButtonClicked
        {
            add { _claimButton.Clicked += value; }
            remove { _claimButton.Clicked -= value; }
        }

        public SnapsAlbumCompletePopupUiControl(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Posts the outro event to the root state machine and returns a task the caller can await
        /// before tearing the popup down; the token lets the caller stop waiting.
        /// </summary>
        public Task ClosePopupWithOutroAsync(CancellationToken token)
        {
            return _albumCompleteStates.PostStateMachineEventAsync(States.Outro, token);
        }

        /// <summary>
        /// Fire-and-forget counterpart to the outro; it sends the intro event without waiting for
        /// the animation.
        /// </summary>
        public void ShowPopupIntroAnimation()
        {
            AlbumCompleteStates_Intro();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The count must match the holder nodes in the scene: holder1 through holder16 are
            // also looked up one by one in InitializeComponents. A larger number would look up a
            // holder id the scene does not have.
            InitializePopupPhotos(16);
        }

        /// <summary>
        /// Pairs each holder's photo and frame nodes into one SnapsAlbumCompletePopupPhoto. The
        /// loop is 1-based to match the scene ids, so holdersCount 16 yields ids "holder1" to
        /// "holder16".
        /// </summary>
        private void InitializePopupPhotos(int holdersCount)
        {
            List<SnapsAlbumCompletePopupPhoto> photos = new List<SnapsAlbumCompletePopupPhoto>();

            for (int i = 1; i <= holdersCount; i++)
            {
                // The photo and frame are resolved again here by id rather than reusing the
                // _holderNphoto fields, so the list order comes from the loop index and not from
                // field order.
                var photo = _photoStates.FindById<ContainerNode>("holder" + i).FindById<ContainerNode>("photo");
                var frame = _photoStates.FindById<ContainerNode>("holder" + i).FindById<ContainerNode>("frame");
                photos.Add(new SnapsAlbumCompletePopupPhoto(photo, frame));
            }

            // Stored as an array so the Photos property can return it as a read-only list.
            _photos = photos.ToArray();
        }

        /// <summary>
        /// Returning true reports the back navigation as handled by this popup.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return true;
        }

        /// <summary>
        /// The methods below send single events without waiting, unlike ClosePopupWithOutroAsync.
        /// What each event does depends on the transitions the scene defines.
        /// </summary>
        public void AlbumCompleteStates_Hide()
        {
            _albumCompleteStates.StateMachine.SendEvent(States.Hide);
        }

        public void AlbumCompleteStates_Intro()
        {
            _albumCompleteStates.StateMachine.SendEvent(States.Intro);
        }

        public void AlbumCompleteStates_Static()
        {
            _albumCompleteStates.StateMachine.SendEvent(States.Static);
        }

        public void AlbumCompleteStates_Outro()
        {
            _albumCompleteStates.StateMachine.SendEvent(States.Outro);
        }

        /// <summary>
        /// The photo grid has its own state machine, separate from the root, so photo animations
        /// are driven independently of the popup intro and outro.
        /// </summary>
        public void PhotoStates_Intro()
        {
            _photoStates.StateMachine.SendEvent(States.Intro);
        }

        public void PhotoStates_Static()
        {
            _photoStates.StateMachine.SendEvent(States.Static);
        }

        public void PhotoStates_Outro()
        {
            _photoStates.StateMachine.SendEvent(States.Outro);
        }

        public void PhotoStates_Hide()
        {
            _photoStates.StateMachine.SendEvent(States.Hide);
        }

        public void ClaimButton_Up()
        {
            _claimButton.StateMachine.SendEvent(States.Up);
        }

        public void ClaimButton_Dismis()
        {
            _claimButton.StateMachine.SendEvent(States.Dismis);
        }

        /// <summary>
        /// Every node is resolved before base.InitializeComponents runs. Photo and frame lookups
        /// depend on their holder fields being assigned first, so the holder lines must stay above
        /// them.
        /// </summary>
        protected override void InitializeComponents()
        {
            _albumCompleteStates = _sceneObject.FindById<ControlNode>("albumCompleteStates");
            _coinsAnimationHolder = _sceneObject.FindById<ControlNode>("coinsAnimationHolder");
            _particlesState = _albumCompleteStates.FindById<ControlNode>("particlesState");
            _popupBackgroundHolder = _albumCompleteStates.FindById<RenderStatesNode>("popupBackgroundHolder");
            _popupTitleBackgroundHolder = _albumCompleteStates.FindById<RenderStatesNode>("popupTitleBackgroundHolder");
            _popupTitleTextHolder = _albumCompleteStates.FindById<RenderStatesNode>("popupTitleTextHolder");
            _photoStates = _albumCompleteStates.FindById<ControlNode>("photoStates");
            _claimButton = _albumCompleteStates.FindById<ButtonNode>("claimButton");
            _albumReward = _albumCompleteStates.FindById<LinearLayoutGroupNode>("albumReward");
            _holder10 = _photoStates.FindById<ContainerNode>("holder10");
            _holder9 = _photoStates.FindById<ContainerNode>("holder9");
            _holder8 = _photoStates.FindById<ContainerNode>("holder8");
            _holder16 = _photoStates.FindById<ContainerNode>("holder16");
            _holder12 = _photoStates.FindById<ContainerNode>("holder12");
            _holder11 = _photoStates.FindById<ContainerNode>("holder11");
            _holder14 = _photoStates.FindById<ContainerNode>("holder14");
            _holder13 = _photoStates.FindById<ContainerNode>("holder13");
            _holder15 = _photoStates.FindById<ContainerNode>("holder15");
            _holder2 = _photoStates.FindById<ContainerNode>("holder2");
            _holder4 = _photoStates.FindById<ContainerNode>("holder4");
            _holder1 = _photoStates.FindById<ContainerNode>("holder1");
            _holder3 = _photoStates.FindById<ContainerNode>("holder3");
            _holder5 = _photoStates.FindById<ContainerNode>("holder5");
            _holder7 = _photoStates.FindById<ContainerNode>("holder7");
            _holder6 = _photoStates.FindById<ContainerNode>("holder6");
            _holder10frame = _holder10.FindById<ContainerNode>("frame");
            _holder9frame = _holder9.FindById<ContainerNode>("frame");
            _holder8frame = _holder8.FindById<ContainerNode>("frame");
            _holder16frame = _holder16.FindById<ContainerNode>("frame");
            _holder12frame = _holder12.FindById<ContainerNode>("frame");
            _holder11frame = _holder11.FindById<ContainerNode>("frame");
            _holder14frame = _holder14.FindById<ContainerNode>("frame");
            _holder13frame = _holder13.FindById<ContainerNode>("frame");
            _holder15frame = _holder15.FindById<ContainerNode>("frame");
            _holder2frame = _holder2.FindById<ContainerNode>("frame");
            _holder4frame = _holder4.FindById<ContainerNode>("frame");
            _holder1frame = _holder1.FindById<ContainerNode>("frame");
            _holder3frame = _holder3.FindById<ContainerNode>("frame");
            _holder5frame = _holder5.FindById<ContainerNode>("frame");
            _holder7frame = _holder7.FindById<ContainerNode>("frame");
            _holder6frame = _holder6.FindById<ContainerNode>("frame");
            _holder10photo = _holder10.FindById<ContainerNode>("photo");
            _holder9photo = _holder9.FindById<ContainerNode>("photo");
            _holder8photo = _holder8.FindById<ContainerNode>("photo");
            _holder16photo = _holder16.FindById<ContainerNode>("photo");
            _holder12photo = _holder12.FindById<ContainerNode>("photo");
            _holder11photo = _holder11.FindById<ContainerNode>("photo");
            _holder14photo = _holder14.FindById<ContainerNode>("photo");
            _holder13photo = _holder13.FindById<ContainerNode>("photo");
            _holder15photo = _holder15.FindById<ContainerNode>("photo");
            _holder2photo = _holder2.FindById<ContainerNode>("photo");
            _holder4photo = _holder4.FindById<ContainerNode>("photo");
            _holder1photo = _holder1.FindById<ContainerNode>("photo");
            _holder3photo = _holder3.FindById<ContainerNode>("photo");
            _holder5photo = _holder5.FindById<ContainerNode>("photo");
            _holder7photo = _holder7.FindById<ContainerNode>("photo");
            _holder6photo = _holder6.FindById<ContainerNode>("photo");
            // Called last so that any base logic runs with all fields already populated.
            base.InitializeComponents();
        }
    }
}
