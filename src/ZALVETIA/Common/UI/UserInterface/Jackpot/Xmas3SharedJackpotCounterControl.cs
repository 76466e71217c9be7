/*
 * Shows shared jackpot amounts in a lobby counter with only two text nodes. The minor pool value
 * is written to the node with id "MajorJackpotText" and the major pool value to
 * "GrandJackpotText", each as a comma-separated string. The grand, super and ultimate setters
 * discard their values.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
    [SceneResource("SharedRoomJackpot/Xmas3/jackpot.object")]
    [NotUniquePerMoment(2)]
    public class Xmas3SharedJackpotCounterControl : UiControl, IJackpotLobbyCounterControl
    {
        protected BitmapTextNode _majorJackpotText;
        protected BitmapTextNode _grandJackpotText;
        
        /// <summary>
        /// The control is its own scene node for IJackpotLobbyCounterControl callers.
        /// </summary>
        public AbstractNode SceneNode => this;
        
        public Xmas3SharedJackpotCounterControl(ContainerNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// The minor pool is shown in the node looked up by id "MajorJackpotText".
        /// </summary>
        public void SetMinorPrizePool(double value)
        {
            _majorJackpotText.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        /// <summary>
        /// The major pool is shown in the node looked up by id "GrandJackpotText".
        /// </summary>
        public void SetMajorPrizePool(double value)
        {
            _grandJackpotText.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        /// <summary>
        /// No text node exists for this pool, so the value is discarded; the same holds for the two
        /// setters below.
        /// </summary>
        public void SetGrandPrizePool(double value)
        {
        }

        public void SetSuperPrizePool(double value)
        {
        }

        public void SetUltimatePrizePool(double value)
        {
        }

        protected override void InitializeComponents()
        {
            // Both nodes must be found here before either pool setter is called, since the setters
            // write to them directly.
            _majorJackpotText = _sceneObject.FindById<BitmapTextNode>("MajorJackpotText");
            _grandJackpotText = _sceneObject.FindById<BitmapTextNode>("GrandJackpotText");
            
            base.InitializeComponents();
        }
    }
}
