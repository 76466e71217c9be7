/*
 * Hosts a slot screen built from three holder nodes, one each for the slot, a bonus and a loading
 * view, which are looked up by id when components initialize. Each Set method attaches a node to
 * its holder and remembers it, so the matching Remove method can later detach that same node.
 * Back-navigation requests go to a collection of registered handlers, and that collection is
 * cleared on dispose.
 */
using Monosyne.Scene.V3;
using Slots.Common.Navigation;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Slot
{
    [SceneResource("Slot/Screen/scene.object")]
    public class SlotScreen : UiControl, INavigationBackSupport
    {
        /// <summary>
        /// The node most recently attached to each holder; the Remove methods detach this node and
        /// reset the field to null.
        /// </summary>
        private AbstractNode _currentSlotNode;
        private AbstractNode _currentBonusNode;
        private AbstractNode _currentLoadingNode;
        private readonly NavigationBackSupportCollection _navigationBackSupportCollection = new NavigationBackSupportCollection();

        protected ControlNode _slot_holder;
        protected ControlNode _bonus_holder;
        protected ControlNode _loading_holder;

        public SlotScreen(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// An earlier slot node is not detached, so calling this twice leaves both nodes as
        /// children while only the second is tracked for RemoveSlot.
        /// </summary>
        public void SetSlot(AbstractNode slotNode)
        {
            _slot_holder.AddChild(slotNode);
            _currentSlotNode = slotNode;
        }

        public void SetBonus(AbstractNode bonusNode)
        {
            _bonus_holder.AddChild(bonusNode);
            _currentBonusNode = bonusNode;
        }

        public void SetLoading(AbstractNode loadingNode)
        {
            _loading_holder.AddChild(loadingNode);
            _currentLoadingNode = loadingNode;
        }

        public void RemoveSlot()
        {
            _slot_holder.RemoveChild(_currentSlotNode);
            _currentSlotNode = null;
        }

        public void RemoveBonus()
        {
            _bonus_holder.RemoveChild(_currentBonusNode);
            _currentBonusNode = null;
        }

        public void RemoveLoading()
        {
            _loading_holder.RemoveChild(_currentLoadingNode);
            _currentLoadingNode = null;
        }

        public void RegisterNavigationBack(INavigationBackSupport obj)
        {
            _navigationBackSupportCollection.Register(obj);
        }

        public void UnRegisterNavigationBack(INavigationBackSupport obj)
        {
            _navigationBackSupportCollection.UnRegister(obj);
        }

        /// <summary>
        /// Returns whatever the collection of registered handlers reports for the back request.
        /// </summary>
        public bool OnNavigateBack()
        {
            return _navigationBackSupportCollection.OnNavigateBack();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _navigationBackSupportCollection.Clear();
            }
        }

        protected override void InitializeComponents()
        {
            _slot_holder = _sceneObject.FindById<ControlNode>("slot_holder");
            _bonus_holder = _sceneObject.FindById<ControlNode>("bonus_holder");
            _loading_holder = _sceneObject.FindById<ControlNode>("loading_holder");

            base.InitializeComponents();
        }
    }
}
