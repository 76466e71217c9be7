/*
 * Controls the star converter's current-chest view: a show/hide state machine, a chest-name title,
 * and holders for chest and coin content. AnimShowAsync and AnimHideAsync post a transition only
 * when the state machine rests in the opposite static state. Otherwise they return an already
 * completed task, so calling them twice or mid-animation does nothing. The direct event methods
 * send their events without that check.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.Chest
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Slots.Common.API.Model.Collectibles;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;

    [DynamicSceneResource ("{FortunesOdyssey}/StarConverter/currentChest.object", SceneAspect.Normal)]
    public class StarConverterCurrentChestUiControl : UiControl
    {
        #region Fields
        protected ControlNode _animShowChest;
        protected ColorCorrectionNode _potsPh;
        protected ContainerNode _chestCoinsHolder;
        protected RenderStatesNode _titles;
        protected ContainerNode _flag;
        protected BitmapTextNode _chestNameTitle;
        #endregion

        #region Properties
        /// <summary>
        /// Exposes the color-correction node as the chest container for callers.
        /// </summary>
        public ContainerNode MainChestHolder => _potsPh;
        public ContainerNode CoinsHolder => _chestCoinsHolder;
        #endregion

        #region Constructors
        public StarConverterCurrentChestUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the name unchanged, with no uppercasing, unlike the side panel title.
        /// </summary>
        public void SetChestInfo(ChestInfo chestInfo)
        {
            _chestNameTitle.TextRenderer.Text = chestInfo.Name;
        }

        /// <summary>
        /// Example: in "staticHide" it posts "show" and returns the task tracking it. In
        /// "staticShow" or any other state, it returns a completed task at once.
        /// </summary>
        public Task AnimShowAsync(CancellationToken token)
        {
            if (_animShowChest.IsInState(States.StaticHide))
            {
                return _animShowChest.PostStateMachineEventAsync(States.Show, token);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The mirror of AnimShowAsync: "hide" is posted only from "staticShow".
        /// </summary>
        public Task AnimHideAsync(CancellationToken token)
        {
            if (_animShowChest.IsInState(States.StaticShow))
            {
                return _animShowChest.PostStateMachineEventAsync(States.Hide, token);
            }

            return Task.CompletedTask;
        }
        #endregion

        #region Callbacks

        /// <summary>
        /// Sends "show" immediately, without the state check or awaitable result that AnimShowAsync
        /// provides.
        /// </summary>
        public void AnimShowChest_Show()
        {
            _animShowChest.StateMachine.SendEvent (States.Show);
        }

        public void AnimShowChest_StaticShow()
        {
            _animShowChest.StateMachine.SendEvent (States.StaticShow);
        }


        public void AnimShowChest_Hide()
        {
            _animShowChest.StateMachine.SendEvent (States.Hide);
        }

        public void AnimShowChest_StaticHide()
        {
            _animShowChest.StateMachine.SendEvent (States.StaticHide);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Nested lookups: flag is searched under titles, and chestNameTitle under flag. Parents
        /// are resolved first, and the base call runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _animShowChest = _sceneObject.FindById<ControlNode>("animShowChest");
            _potsPh = _animShowChest.FindById<ColorCorrectionNode>("potsPh");
            _chestCoinsHolder = _animShowChest.FindById<ContainerNode>("chestCoinsHolder");
            _titles = _animShowChest.FindById<RenderStatesNode>("titles");
            _flag = _titles.FindById<ContainerNode>("flag");
            _chestNameTitle = _flag.FindById<BitmapTextNode>("chestNameTitle");


            base.InitializeComponents ( );
        }
        #endregion

        #region Nested types
        public static class States
        {
            public const String Show = "show";
            public const String StaticShow = "staticShow";
            public const String Hide = "hide";
            public const String StaticHide = "staticHide";
        }
        #endregion
    }
}
