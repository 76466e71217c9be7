/*
 * A tooltip control for chest points on a star converter progress bar, built from a scene
 * resource. InitializeComponents finds the node tree by id, starting from chestsTooltip and
 * working down through oldContext and starsTooltip, and stores the nodes in fields. Callers fill
 * the texts with SetChestPointTooltipInfo and then open the tooltip with ShowChestPointTooltip.
 * Every visual change is made by sending named events to state machines on those nodes. A click on
 * the fake button hides the tooltip; the handler is attached in OnInitialize and detached in
 * Dispose.
 */
using ZALVETIA.Common.UI.Utils;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common;
using Slots.Common.API.Model.Collectibles;
using Slots.Common.Config;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;
using System;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.ProgressBar
{
    /// <summary>
    /// Binds the control to the tooltip bar scene object for the base aspect; every id looked up in
    /// InitializeComponents must exist in that scene.
    /// </summary>
    [DynamicSceneResource("{FortunesOdyssey}/StarConverter/tooltipBar.Object", SceneAspect.Base)]
    public class StarConverterProgressBarTooltipUiControl : UiControl, IAlbumStarConverterProgressBarTooltipUiControl
    {
        protected ControlNode _chestsTooltip;
        protected Monosyne.Scene.V3.Widgets.ButtonNode _fakeButton;
        protected ControlNode _tooltipParts;
        /// <summary>
        /// Parent of the star block and the item count texts, so those nodes are looked up under it
        /// rather than under chestsTooltip.
        /// </summary>
        protected LinearLayoutGroupNode _oldContext;
        protected BitmapTextNode _chestName;
        protected BitmapTextNode _coinsReward;
        protected BoundsLayoutElementNode _starsTooltip;
        protected BitmapTextNode _countItems;
        protected BitmapTextNode _totalCountItems;
        /// <summary>
        /// Receives the star events; its event names match the N1Stars to N5Stars and Default
        /// constants in States.
        /// </summary>
        protected ControlNode _statesStarsTooltip;

        public StarConverterProgressBarTooltipUiControl(AbstractNode rootNode)
            : base(rootNode)
        {

        }

        protected override void OnInitialize()
        {
            // Uses _fakeButton, so the fields must already be set by InitializeComponents before
            // this runs.
            _fakeButton.Clicked += ChestsTooltip_HideTooltip;
            base.OnInitialize();
        }
        
        public void SetChestPointTooltipInfo(ChestInfoOption chestData)
        {
            // A null argument is ignored, and the tooltip keeps whatever texts and star state it
            // showed before.
            if (chestData == null)
            {
                return;
            }

            _countItems.TextRenderer.Text = chestData.ChestInfo.Count.ToString();
            _totalCountItems.TextRenderer.Text = chestData.ChestInfo.TotalCount.ToString();
            _chestName.TextRenderer.Text = chestData.ChestInfo.Name.ToUpper();
            _coinsReward.TextRenderer.Text = chestData.ChestOption.CoinsReward.ToShortenedStringEx();
            // The event name is built from the rareness value, so a rareness that formats as 3
            // sends "3_stars". A value with no matching state name gets no star state from this
            // code.
            _statesStarsTooltip.StateMachine.SendEvent (String.Format("{0}_stars", chestData.ChestInfo.Rareness));
        }

        /// <summary>
        /// The index is zero-based, so it is shifted by one to form the event name. With index 1
        /// and pointsCount 4, the event is "2of4".
        /// </summary>
        public void ShowChestPointTooltip(int index, int pointsCount, ChestPointTooltipPosition position)
        {
            // Any position other than Up or Down does nothing: no part event is posted and the
            // tooltip is not shown.
            switch (position) {
            case ChestPointTooltipPosition.Up:
                // The part event is posted before the tooltip is shown, so the parts layout is
                // chosen for the right point. States only defines names for three to five points.
                _tooltipParts.PostStateMachineEvent(String.Format("{0}of{1}", index + 1, pointsCount));
                ChestsTooltip_ShowTooltipUp ();
                break;
            case ChestPointTooltipPosition.Down:
                _tooltipParts.PostStateMachineEvent(String.Format("{0}of{1}", index + 1, pointsCount));
                ChestsTooltip_ShowTooltipDown ();
                break;
            }
        }

        /// <summary>
        /// Sends only the chest tooltip hide event; the part state and star state stay as they
        /// were.
        /// </summary>
        public void HideAllChestPointTooltips()
        {
            ChestsTooltip_HideTooltip ();
        }

        protected override void Dispose(Boolean disposing)
        {
            // Detaches the handler added in OnInitialize, so the button no longer calls into this
            // control once it is disposed.
            _fakeButton.Clicked -= ChestsTooltip_HideTooltip;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Event name strings used by the scene's state machines. The methods below pass the same
        /// literals directly rather than using these constants.
        /// </summary>
        public static class States
        {
            public const String HideTooltip = "hideTooltip";
            public const String ShowTooltipDown = "showTooltipDown";
            public const String ShowTooltipUp = "showTooltipUp";
            public const String Up = "up";
            public const String N1of3 = "1of3";
            public const String N2of3 = "2of3";
            public const String N3of3 = "3of3";
            public const String N1of4 = "1of4";
            public const String N2of4 = "2of4";
            public const String N3of4 = "3of4";
            public const String N4of4 = "4of4";
            public const String N1of5 = "1of5";
            public const String N2of5 = "2of5";
            public const String N3of5 = "3of5";
            public const String N4of5 = "4of5";
            public const String N5of5 = "5of5";
            public const String Default = "default";
            public const String N1Stars = "1_stars";
            public const String N2Stars = "2_stars";
            public const String N3Stars = "3_stars";
            public const String N4Stars = "4_stars";
            public const String N5Stars = "5_stars";
        }
        /// <summary>
        /// Also the fake button's Clicked handler, so a tap on that button sends the same hide
        /// event.
        /// </summary>
        public void ChestsTooltip_HideTooltip() { _chestsTooltip.StateMachine.SendEvent ("hideTooltip"); }
        public void ChestsTooltip_ShowTooltipDown() { _chestsTooltip.StateMachine.SendEvent ("showTooltipDown"); }
        public void ChestsTooltip_ShowTooltipUp() { _chestsTooltip.StateMachine.SendEvent ("showTooltipUp"); }
        public void FakeButton_Up() { _fakeButton.StateMachine.SendEvent ("up"); }
        /// <summary>
        /// Each of these helpers sends one fixed part event to force a layout for a given point and
        /// count, without the index arithmetic in ShowChestPointTooltip.
        /// </summary>
        public void TooltipParts_1of3() { _tooltipParts.StateMachine.SendEvent ("1of3"); }
        public void TooltipParts_2of3() { _tooltipParts.StateMachine.SendEvent ("2of3"); }
        public void TooltipParts_3of3() { _tooltipParts.StateMachine.SendEvent ("3of3"); }
        public void TooltipParts_1of4() { _tooltipParts.StateMachine.SendEvent ("1of4"); }
        public void TooltipParts_2of4() { _tooltipParts.StateMachine.SendEvent ("2of4"); }
        public void TooltipParts_3of4() { _tooltipParts.StateMachine.SendEvent ("3of4"); }
        public void TooltipParts_4of4() { _tooltipParts.StateMachine.SendEvent ("4of4"); }
        public void TooltipParts_1of5() { _tooltipParts.StateMachine.SendEvent ("1of5"); }
        public void TooltipParts_2of5() { _tooltipParts.StateMachine.SendEvent ("2of5"); }
        public void TooltipParts_3of5() { _tooltipParts.StateMachine.SendEvent ("3of5"); }
        public void TooltipParts_4of5() { _tooltipParts.StateMachine.SendEvent ("4of5"); }
        public void TooltipParts_5of5() { _tooltipParts.StateMachine.SendEvent ("5of5"); }
        public void StatesStarsTooltip_Default() { _statesStarsTooltip.StateMachine.SendEvent ("default"); }
        public void StatesStarsTooltip_1Stars() { _statesStarsTooltip.StateMachine.SendEvent ("1_stars"); }
        public void StatesStarsTooltip_2Stars() { _statesStarsTooltip.StateMachine.SendEvent ("2_stars"); }
        public void StatesStarsTooltip_3Stars() { _statesStarsTooltip.StateMachine.SendEvent ("3_stars"); }
        public void StatesStarsTooltip_4Stars() { _statesStarsTooltip.StateMachine.SendEvent ("4_stars"); }
        public void StatesStarsTooltip_5Stars() { _statesStarsTooltip.StateMachine.SendEvent ("5_stars"); }
        /// <summary>
        /// Lookups run in order: later searches start at nodes found earlier. For example,
        /// starsTooltip is searched under _oldContext, so a missing parent breaks the lookups after
        /// it.
        /// </summary>
        protected override void InitializeComponents()
        {
            _chestsTooltip = _sceneObject.FindById<ControlNode>("chestsTooltip");
            _fakeButton = _chestsTooltip.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("fakeButton");
            _tooltipParts = _chestsTooltip.FindById<ControlNode>("tooltipParts");
            _oldContext = _chestsTooltip.FindById<LinearLayoutGroupNode>("oldContext");
            _chestName = _chestsTooltip.FindById<BitmapTextNode>("chestName");
            _coinsReward = _chestsTooltip.FindById<BitmapTextNode>("coinsReward");
            _starsTooltip = _oldContext.FindById<BoundsLayoutElementNode>("starsTooltip");
            _countItems = _oldContext.FindById<BitmapTextNode>("countItems");
            _totalCountItems = _oldContext.FindById<BitmapTextNode>("totalCountItems");
            _statesStarsTooltip = _starsTooltip.FindById<ControlNode>("statesStarsTooltip");
            base.InitializeComponents();
        }
    }
}
