/*
 * Binds the control to its scene object and wraps the state machines of its nodes.
 * InitializeComponents resolves every node by id, walking down from root, and each state switching
 * method sends one event string to one node's StateMachine. The event strings match the constants
 * in States, so a state such as "pot_bg" can be reached on the content node, the bg node, the item
 * node or the package text node, depending on which method is called. The main part of the class
 * goes through these methods instead of sending events itself.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public partial class CollectiblesPackageUiControl
    {
        #region Sub-classes

        /// <summary>
        /// Names of the state events that the methods below send; each method uses a literal string
        /// equal to one of these values.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// Theme events, each sent to several nodes: content, bg, the collectibles item and the
            /// package text node.
            /// </summary>
            public const string ChestBg = "chest_bg";

            public const string PotBg = "pot_bg";

            public const string CshowBg = "cshow_bg";

            public const string FourKingdomsBg = "fourKingdoms_bg";
            
            public const string LantavexJourneyBg = "lantavexJourney_bg";

            public const string HerculesBg = "hercules_bg";
            
            public const string RomanRiddleBg = "romanRiddle_bg";

            /// <summary>
            /// "default" and "message" are the two view events of every theme text container; the
            /// item node also accepts "default".
            /// </summary>
            public const string Default = "default";

            /// <summary>
            /// Sent to the collectibles item before a package picture is loaded.
            /// </summary>
            public const string DefaultIconBg = "defaultIcon_bg";

            /// <summary>
            /// Button events: "up" and "dis" are the two states that the open button is switched
            /// between.
            /// </summary>
            public const string Up = "up";

            public const string Dis = "dis";
            
            public const string Message = "message";
        }

        #endregion

        #region Protected fields

        /// <summary>
        /// Top node of the scene object; every other field is found beneath it.
        /// </summary>
        protected ControlNode _root;
        protected ControlNode _content;
        /// <summary>
        /// Background node, a child of content, with its own copy of the theme events.
        /// </summary>
        protected ControlNode _bg;
        /// <summary>
        /// Item node that hosts the picture placeholder and switches between icon states.
        /// </summary>
        protected ControlNode _collectibles_Item;
        /// <summary>
        /// Its Clicked event is what the main part of the class subscribes to and unsubscribes
        /// from.
        /// </summary>
        protected ButtonNode _buttonOpen;
        protected ControlNode _collectiblesPackage_txt;
        /// <summary>
        /// Container into which the image helper loads the package picture.
        /// </summary>
        protected ContainerNode _collectibles_ItemPlaceholder;
        /// <summary>
        /// One text container per theme, all children of _collectiblesPackage_txt; each switches
        /// between "default" and "message".
        /// </summary>
        protected ControlNode _chest_text_content;
        protected ControlNode _pot_text_content;
        protected ControlNode _cshow_text_content;
        protected ControlNode _fourKingdoms_text_content;
        protected ControlNode _lantavexJourney_text_content;
        protected ControlNode _hercules_text_content;
        protected ControlNode _romanRiddle_text_content;
        /// <summary>
        /// Name text node inside each theme container; SetContentType stores one of these as the
        /// state's user name node.
        /// </summary>
        protected BitmapTextNode _chest_text_contentNameText;
        protected BitmapTextNode _pot_text_contentNameText;
        protected BitmapTextNode _cshow_text_contentNameText;
        protected BitmapTextNode _fourKingdoms_text_contentNameText;
        protected BitmapTextNode _lantavexJourney_text_contentNameText;
        protected BitmapTextNode _hercules_text_contentNameText;
        protected BitmapTextNode _romanRiddle_text_contentNameText;
        /// <summary>
        /// Message text node inside each theme container; SetContentType stores one of these as the
        /// state's message node.
        /// </summary>
        protected BitmapTextNode _chest_text_contentMessage;
        protected BitmapTextNode _pot_text_contentMessage;
        protected BitmapTextNode _cshow_text_contentMessage;
        protected BitmapTextNode _fourKingdoms_text_contentMessage;
        protected BitmapTextNode _lantavexJourney_text_contentMessage;
        protected BitmapTextNode _hercules_text_contentMessage;
        protected BitmapTextNode _romanRiddle_text_contentMessage;

        #endregion

        #region State switching methods
        

        /// <summary>
        /// Switches the content node to a theme; SetContentType calls the matching method of this
        /// group for the chosen album id.
        /// </summary>
        public void Content_ChestBg()
        {
            _content.StateMachine.SendEvent("chest_bg");
        }

        public void Content_PotBg()
        {
            _content.StateMachine.SendEvent("pot_bg");
        }

        public void Content_CshowBg()
        {
            _content.StateMachine.SendEvent("cshow_bg");
        }

        public void Content_FourKingdomsBg()
        {
            _content.StateMachine.SendEvent("fourKingdoms_bg");
        }
        
        public void Content_LantavexJourneyBg()
        {
            _content.StateMachine.SendEvent("lantavexJourney_bg");
        }
        
        public void Content_HerculesBg()
        {
            _content.StateMachine.SendEvent("hercules_bg");
        }

        public void Content_RomanRiddleBg()
        {
            _content.StateMachine.SendEvent("romanRiddle_bg");
        }
        
        /// <summary>
        /// Sends the same theme events to the background node instead of the content node.
        /// </summary>
        public void Bg_ChestBg()
        {
            _bg.StateMachine.SendEvent("chest_bg");
        }

        public void Bg_PotBg()
        {
            _bg.StateMachine.SendEvent("pot_bg");
        }

        public void Bg_CshowBg()
        {
            _bg.StateMachine.SendEvent("cshow_bg");
        }

        public void Bg_FourKingdomsBg()
        {
            _bg.StateMachine.SendEvent("fourKingdoms_bg");
        }
        
        public void Bg_LantavexJourneyBg()
        {
            _bg.StateMachine.SendEvent("lantavexJourney_bg");
        }

        public void Bg_HerculesBg()
        {
            _bg.StateMachine.SendEvent("hercules_bg");
        }
        
        public void Bg_RomanRiddleBg()
        {
            _bg.StateMachine.SendEvent("romanRiddle_bg");
        }

        /// <summary>
        /// Collectibles item state methods; the main part of the class uses
        /// CollectiblesItem_DefaultIconBg before each picture load.
        /// </summary>
        public void CollectiblesItem_Default()
        {
            _collectibles_Item.StateMachine.SendEvent("default");
        }

        public void CollectiblesItem_DefaultIconBg()
        {
            _collectibles_Item.StateMachine.SendEvent("defaultIcon_bg");
        }

        public void CollectiblesItem_ChestBg()
        {
            _collectibles_Item.StateMachine.SendEvent("chest_bg");
        }

        public void CollectiblesItem_PotBg()
        {
            _collectibles_Item.StateMachine.SendEvent("pot_bg");
        }

        public void CollectiblesItem_CshowBg()
        {
            _collectibles_Item.StateMachine.SendEvent("cshow_bg");
        }

        public void CollectiblesItem_FourKingdomsBg()
        {
            _collectibles_Item.StateMachine.SendEvent("fourKingdoms_bg");
        }

        public void CollectiblesItem_LantavexJourneyBg()
        {
            _collectibles_Item.StateMachine.SendEvent("lantavexJourney_bg");
        }

        /// <summary>
        /// Open button states; SetButtonOpenPackageDisState chooses between these two.
        /// </summary>
        public void ButtonOpen_Up()
        {
            _buttonOpen.StateMachine.SendEvent("up");
        }

        public void ButtonOpen_Dis()
        {
            _buttonOpen.StateMachine.SendEvent("dis");
        }
        
        /// <summary>
        /// Sends theme events to the package text node that holds all the theme text containers.
        /// </summary>
        public void CollectiblesPackageTxt_ChestBg()
        {
            _collectiblesPackage_txt.StateMachine.SendEvent("chest_bg");
        }

        public void CollectiblesPackageTxt_PotBg()
        {
            _collectiblesPackage_txt.StateMachine.SendEvent("pot_bg");
        }

        public void CollectiblesPackageTxt_CshowBg()
        {
            _collectiblesPackage_txt.StateMachine.SendEvent("cshow_bg");
        }

        public void CollectiblesPackageTxt_FourKingdomsBg()
        {
            _collectiblesPackage_txt.StateMachine.SendEvent("fourKingdoms_bg");
        }
        
        public void CollectiblesPackageTxt_LantavexJourneyBg()
        {
            _collectiblesPackage_txt.StateMachine.SendEvent("lantavexJourney_bg");
        }

        public void CollectiblesPackageTxt_HerculesBg()
        {
            _collectiblesPackage_txt.StateMachine.SendEvent("hercules_bg");
        }
        
        public void CollectiblesPackageTxt_RomanRiddleBg()
        {
            _collectiblesPackage_txt.StateMachine.SendEvent("romanRiddle_bg");
        }

        /// <summary>
        /// Each theme container has a Default and a Message method; SetContentType stores one pair
        /// as the state's SetDefaultView and SetTemplateView actions.
        /// </summary>
        public void ChestTextContent_Default()
        {
            _chest_text_content.StateMachine.SendEvent("default");
        }
        
        public void ChestTextContent_Message()
        {
            _chest_text_content.StateMachine.SendEvent("message");
        }

        public void PotTextContent_Default()
        {
            _pot_text_content.StateMachine.SendEvent("default");
        }
        
        public void PotTextContent_Message()
        {
            _pot_text_content.StateMachine.SendEvent("message");
        }

        /// <summary>
        /// Used by SetContentType for album ids 4 and 7.
        /// </summary>
        public void CshowTextContent_Default()
        {
            _cshow_text_content.StateMachine.SendEvent("default");
        }
        
        public void CshowTextContent_Message()
        {
            _cshow_text_content.StateMachine.SendEvent("message");
        }

        public void FourKingdomsTextContent_Default()
        {
            _fourKingdoms_text_content.StateMachine.SendEvent("default");
        }
        
        public void FourKingdomsTextContent_Message()
        {
            _fourKingdoms_text_content.StateMachine.SendEvent("message");
        }
        
        public void LantavexJourneyTextContent_Default()
        {
            _lantavexJourney_text_content.StateMachine.SendEvent("default");
        }
        
        public void LantavexJourneyTextContent_Message()
        {
            _lantavexJourney_text_content.StateMachine.SendEvent("message");
        }

        /// <summary>
        /// Used by SetContentType for any album id that has no case of its own.
        /// </summary>
        public void HerculesTextContent_Default()
        {
            _hercules_text_content.StateMachine.SendEvent("default");
        }
        
        public void HerculesTextContent_Message()
        {
            _hercules_text_content.StateMachine.SendEvent("message");
        }
        
        /// <summary>
        /// Used by SetContentType for album id 13.
        /// </summary>
        public void RomanRiddleTextContent_Default()
        {
            _romanRiddle_text_content.StateMachine.SendEvent("default");
        }
        
        public void RomanRiddleTextContent_Message()
        {
            _romanRiddle_text_content.StateMachine.SendEvent("message");
        }
        
        #endregion

        /// <summary>
        /// Fills every protected field from the scene tree; the fields are null until this runs, so
        /// the state methods and the main class's handlers depend on it having run.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Every other lookup starts from this node or from a node found after it, so the
            // lookup order follows the tree from parent to child.
            _root = _sceneObject.FindById<ControlNode>("root");
            _content = _root.FindById<ControlNode>("content");
            _bg = _content.FindById<ControlNode>("bg");
            // Content is searched for the item, the button and the package text node, so these
            // three sit under it.
            _collectibles_Item = _content.FindById<ControlNode>("Collectibles_Item");
            _buttonOpen = _content.FindById<ButtonNode>("ButtonOpen");
            _collectiblesPackage_txt = _content.FindById<ControlNode>("collectiblesPackage_txt");
            // The placeholder is looked up under the item node, not under content.
            _collectibles_ItemPlaceholder = _collectibles_Item.FindById<ContainerNode>("Collectibles_ItemPlaceholder");
            // The seven theme containers are looked up under the package text node.
            _chest_text_content = _collectiblesPackage_txt.FindById<ControlNode>("chest_text_content");
            _pot_text_content = _collectiblesPackage_txt.FindById<ControlNode>("pot_text_content");
            _cshow_text_content = _collectiblesPackage_txt.FindById<ControlNode>("cshow_text_content");
            _fourKingdoms_text_content = _collectiblesPackage_txt.FindById<ControlNode>("fourKingdoms_text_content");
            _lantavexJourney_text_content = _collectiblesPackage_txt.FindById<ControlNode>("lantavexJourney_text_content");
            _hercules_text_content = _collectiblesPackage_txt.FindById<ControlNode>("hercules_text_content");
            _romanRiddle_text_content = _collectiblesPackage_txt.FindById<ControlNode>("romanRiddle_text_content");
            // Every theme container holds a child with the same id "NameText", so each lookup
            // starts from its own container to get that theme's node.
            _chest_text_contentNameText = _chest_text_content.FindById<BitmapTextNode>("NameText");
            _pot_text_contentNameText = _pot_text_content.FindById<BitmapTextNode>("NameText");
            _cshow_text_contentNameText = _cshow_text_content.FindById<BitmapTextNode>("NameText");
            _fourKingdoms_text_contentNameText = _fourKingdoms_text_content.FindById<BitmapTextNode>("NameText");
            _lantavexJourney_text_contentNameText = _lantavexJourney_text_content.FindById<BitmapTextNode>("NameText");
            _hercules_text_contentNameText = _hercules_text_content.FindById<BitmapTextNode>("NameText");
            _romanRiddle_text_contentNameText = _romanRiddle_text_content.FindById<BitmapTextNode>("NameText");
            // Likewise, "Message" is the same id in every theme container and is resolved per
            // container.
            _chest_text_contentMessage = _chest_text_content.FindById<BitmapTextNode>("Message");
            _pot_text_contentMessage = _pot_text_content.FindById<BitmapTextNode>("Message");
            _cshow_text_contentMessage = _cshow_text_content.FindById<BitmapTextNode>("Message");
            _fourKingdoms_text_contentMessage = _fourKingdoms_text_content.FindById<BitmapTextNode>("Message");
            _lantavexJourney_text_contentMessage = _lantavexJourney_text_content.FindById<BitmapTextNode>("Message");
            _hercules_text_contentMessage = _hercules_text_content.FindById<BitmapTextNode>("Message");
            _romanRiddle_text_contentMessage = _romanRiddle_text_content.FindById<BitmapTextNode>("Message");

            // Runs after all fields are assigned, so base initialization sees the resolved nodes.
            base.InitializeComponents();
        }
    }
}
