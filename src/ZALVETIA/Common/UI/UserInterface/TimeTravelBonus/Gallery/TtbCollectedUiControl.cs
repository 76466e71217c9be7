/*
 * Wraps a collected-item card from the gallery scene resource. InitializeComponents finds the
 * card's nodes by id under the "collected" object. After that, WithTitle and WithRarityLevel fill
 * in the card, and the other methods drive it by sending named events to the state machines of the
 * card root, its rarity bar and its big icon button. Every one of these calls uses node fields
 * that stay null until InitializeComponents has assigned them.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.TimeTravelBonus.Gallery
{
    [SceneResource("TimeTravelBonus/TtbGallery/collectedEvent.object", SceneAspect.UI)]
    public class TtbCollectedUiControl : UiControl, ITtbUiControlGallery
    {
        /// <summary>
        /// Event names for the node state machines: Init and the two rotation events go to the card
        /// root, Level1 to Level4 go to the rarity bar, and Up goes to the big icon button.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string RotationFirstPart = "rotation_first_part";
            public const string RotationSecondPart = "rotation_second_part";
            public const string Level1 = "level1";
            public const string Level2 = "level2";
            public const string Level3 = "level3";
            public const string Level4 = "level4";

            //ButtonNode for BigIcon
            public const string Up = "up";

        }
        protected ControlNode _collected;
        protected ContainerNode _imagePlaceholder;
        protected ControlNode _rarityLevelBar;
        protected MultilineBitmapTextNode _titleText;
        protected ButtonNode _bigIconBtn;
        protected ContainerNode _loader;

        public ControlNode RootObject { get { return _collected; } }
        public ContainerNode ImagePlaceholder { get { return _imagePlaceholder; } }
        public ButtonNode BigIconBtn { get { return _bigIconBtn; } }

        /// <summary>
        /// Maps a rarity number to the method that sends its bar event; the constructor fills it
        /// with keys 1 to 4 only.
        /// </summary>
        private readonly Dictionary<int, Action> _listRarityLevels = new Dictionary<int, Action>();


        public TtbCollectedUiControl(AbstractNode root) : base(root)
        {
            _listRarityLevels.Add(1, RarityLevelBar_Level1);
            _listRarityLevels.Add(2, RarityLevelBar_Level2);
            _listRarityLevels.Add(3, RarityLevelBar_Level3);
            _listRarityLevels.Add(4, RarityLevelBar_Level4);
        }

        public ITtbUiControlGallery WithDescription(string description)
        {
            return this;
        }

        /// <summary>
        /// Writes the title straight into the text node's renderer and returns this, so calls can
        /// be chained.
        /// </summary>
        public ITtbUiControlGallery WithTitle(string title)
        {
            _titleText.TextRenderer.Text = title;
            return this;
        }

        /// <summary>
        /// Looks the number up in _listRarityLevels and invokes the stored method, so 3 runs
        /// RarityLevelBar_Level3 and sends "level3" to the rarity bar; a number outside 1 to 4
        /// makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public ITtbUiControlGallery WithRarityLevel(int rarityLevel)
        {
            _listRarityLevels[rarityLevel].Invoke();
            return this;
        }

        public void Collected_Init()
        {
            _collected.StateMachine.SendEvent(States.Init);
        }

        /// <summary>
        /// The rotation is split into two separate events on the card root state machine, each sent
        /// by its own method.
        /// </summary>
        public void Collected_RotationFirstPart()
        {
            _collected.StateMachine.SendEvent(States.RotationFirstPart);
        }

        public void Collected_RotationSecondPart()
        {
            _collected.StateMachine.SendEvent(States.RotationSecondPart);
        }

        public void RarityLevelBar_Level1()
        {
            _rarityLevelBar.StateMachine.SendEvent(States.Level1);
        }
        public void RarityLevelBar_Level2()
        {
            _rarityLevelBar.StateMachine.SendEvent(States.Level2);
        }

        public void RarityLevelBar_Level3()
        {
            _rarityLevelBar.StateMachine.SendEvent(States.Level3);
        }

        public void RarityLevelBar_Level4()
        {
            _rarityLevelBar.StateMachine.SendEvent(States.Level4);
        }

        public void BigIconBtn_Up()
        {
            _bigIconBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// Every node lookup except the loader is made under _collected, so the "collected" object
        /// must be found first; the loader is looked up inside the image placeholder, which must
        /// already be set. base.InitializeComponents runs only after all fields are assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _collected = _sceneObject.FindById<ControlNode>("collected");

            _imagePlaceholder = _collected.FindById<ContainerNode>("ImagePlaceholder");
            _rarityLevelBar = _collected.FindById<ControlNode>("RarityLevelBar");
            _titleText = _collected.FindById<MultilineBitmapTextNode>("TitleText");
            _bigIconBtn = _collected.FindById<ButtonNode>("bigIconBtn");

            _loader = _imagePlaceholder.FindById<ContainerNode>("Loader");

            base.InitializeComponents();
        }
    }
}
