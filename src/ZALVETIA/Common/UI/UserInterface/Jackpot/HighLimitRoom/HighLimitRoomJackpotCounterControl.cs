/*
 * Binds a high-limit-room jackpot counter to its scene resource by looking nodes up by id and
 * handing the digit text, symbol text and symbol holder to the base class through its overridable
 * properties. The holder and both text nodes are looked up inside the any_jackpot_0 container, so
 * that container has to be resolved first. Base initialization runs only once every field is
 * assigned.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot.HighLimitRoom
{
    [SceneResource("SharedRoomJackpot/HighLimitRoom/jackpot.object")]
    public class HighLimitRoomJackpotCounterControl : HighLimitRoomJackpotCounterControlBase
    {
        protected ContainerNode _any_jackpot_0;
        protected VideoSpriteNode _anim;
        protected ContainerNode _symbol_holder;
        protected BitmapTextNode _digital_txt;
        protected BitmapTextNode _symbol_txt;
        public override BitmapTextNode DigitalText => _digital_txt;
        public override BitmapTextNode SymbolText => _symbol_txt;
        public override ContainerNode SymbolHolder => _symbol_holder;

        public HighLimitRoomJackpotCounterControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        protected override void InitializeComponents()
        {
            _any_jackpot_0 = _sceneObject.FindById<ContainerNode>("any_jackpot_0");
            _anim = _sceneObject.FindById<VideoSpriteNode>("anim");
            _symbol_holder = _any_jackpot_0.FindById<ContainerNode>("symbol_holder");
            _digital_txt = _any_jackpot_0.FindById<BitmapTextNode>("digital_txt");
            _symbol_txt = _any_jackpot_0.FindById<BitmapTextNode>("symbol_txt");
            // Runs last, so any use of DigitalText, SymbolText or SymbolHolder during base
            // initialization sees assigned nodes.
            base.InitializeComponents();
        }
    }
}
