/*
 * A card element that shows one item in a chest's history row: a name or coin amount, an image
 * container and a star rating. Each visual variant is chosen by sending a string event to one of
 * three state-machine nodes (image, name, stars). InitializeComponents must resolve all nodes by
 * id before any setter or state method is used. OnInitialize then sizes the element to the icon
 * node.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.History
{
    [SceneResource("CollectiblesCommon/RecentChests/itemElement.object")]
    [NotUniquePerMoment(50)]
    public class CollectiblesHistoryCardItemUiControl : LayoutElementUiControl
    {
        protected ControlNode _iconElement;
        protected ControlNode _imageStates;
        protected ControlNode _nameStates;
        protected ControlNode _starsStates;
        protected ContainerNode _itemsHolder;
        protected MultilineBitmapTextNode _itemNameText;
        protected BitmapTextNode _coinsText;

        /// <summary>
        /// Write-only. It writes into the text node found in InitializeComponents, so calling it
        /// before that step throws a NullReferenceException.
        /// </summary>
        public string Name
        {
            set { _itemNameText.TextRenderer.Text = value; }
        }
        /// <summary>
        /// Write-only. The number is formatted by the ToShortenedStringEx extension and replaces
        /// whatever the coins text showed before.
        /// </summary>
        public long CoinsReward
        {
            set { _coinsText.TextRenderer.Text = value.ToShortenedStringEx(); }
        }
        /// <summary>
        /// The container under the image states node. Callers put the item's picture into it.
        /// </summary>
        public ContainerNode ImageHolder => _itemsHolder;
        /// <summary>
        /// Values 1 to 5 send the matching "N_stars" event, for example 3 sends "3_stars". Any
        /// other value, such as 0, a negative number or 6, sends "default".
        /// </summary>
        public int Rareness
        {
            set
            {
                switch (value)
                {
                    case 1:
                        StarsStates_1Stars();
                        break;
                    case 2:
                        StarsStates_2Stars();
                        break;
                    case 3:
                        StarsStates_3Stars();
                        break;
                    case 4:
                        StarsStates_4Stars();
                        break;
                    case 5:
                        StarsStates_5Stars();
                        break;
                    default:
                        StarsStates_Default();
                        break;
                }
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // This runs after base.OnInitialize, so the layout measures this element by the icon
            // node's rectangle rather than by its own.
            BoundingRect = _iconElement.BoundingRect;
        }
        public CollectiblesHistoryCardItemUiControl(BoundsLayoutElementNode node) : base(node)
        {
        }

        /// <summary>
        /// The methods below send string literals, not these constants. Changing a constant here
        /// does not change the events that are sent.
        /// </summary>
        public static class States
        {
            public const string Item = "item";
            public const string Coins = "coins";
            public const string PowerItem = "powerItem";
            public const string TextName = "textName";
            public const string CoinsName = "coinsName";
            public const string Default = "default";
            public const string N1Stars = "1_stars";
            public const string N2Stars = "2_stars";
            public const string N3Stars = "3_stars";
            public const string N4Stars = "4_stars";
            public const string N5Stars = "5_stars";
        }
        /// <summary>
        /// The image states node switches among item, coins and powerItem. Nothing in this class
        /// picks one automatically; callers choose.
        /// </summary>
        public void ImageStates_Item()
        {
            _imageStates.StateMachine.SendEvent("item");
        }
        public void ImageStates_Coins()
        {
            _imageStates.StateMachine.SendEvent("coins");
        }
        public void ImageStates_PowerItem()
        {
            _imageStates.StateMachine.SendEvent("powerItem");
        }
        /// <summary>
        /// Both itemNameText and coinsText live under nameStates. These two events pick which
        /// variant that node displays.
        /// </summary>
        public void NameStates_TextName()
        {
            _nameStates.StateMachine.SendEvent("textName");
        }
        public void NameStates_CoinsName()
        {
            _nameStates.StateMachine.SendEvent("coinsName");
        }
        public void StarsStates_Default()
        {
            _starsStates.StateMachine.SendEvent("default");
        }
        public void StarsStates_1Stars()
        {
            _starsStates.StateMachine.SendEvent("1_stars");
        }
        public void StarsStates_2Stars()
        {
            _starsStates.StateMachine.SendEvent("2_stars");
        }
        public void StarsStates_3Stars()
        {
            _starsStates.StateMachine.SendEvent("3_stars");
        }
        public void StarsStates_4Stars()
        {
            _starsStates.StateMachine.SendEvent("4_stars");
        }
        public void StarsStates_5Stars()
        {
            _starsStates.StateMachine.SendEvent("5_stars");
        }
        
        protected override void InitializeComponents()
        {
            // The lookups are chained: each child is searched under a node found just before it.
            // The ids must therefore exist at these positions in the itemElement scene.
            // base.InitializeComponents runs only after every field is set.
            _iconElement = _sceneObject.FindById<ControlNode>("iconElement");
            _imageStates = _iconElement.FindById<ControlNode>("imageStates");
            _nameStates = _iconElement.FindById<ControlNode>("nameStates");
            _starsStates = _iconElement.FindById<ControlNode>("starsStates");
            _itemsHolder = _imageStates.FindById<ContainerNode>("itemsHolder");
            _itemNameText = _nameStates.FindById<MultilineBitmapTextNode>("itemNameText");
            _coinsText = _nameStates.FindById<BitmapTextNode>("coinsText");

            base.InitializeComponents();
        }
    }
}
