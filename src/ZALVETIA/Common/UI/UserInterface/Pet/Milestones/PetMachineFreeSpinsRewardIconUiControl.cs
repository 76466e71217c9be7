/*
 * Shows a free-spins reward icon as a layout element. A caller places a machine image into a
 * holder node and sets the spin count shown in a text node. Both nodes are found in
 * InitializeComponents, so the setters depend on that having run.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Models;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Milestones
{
    [SceneResource("Pet/RewardIcons/freeSpinsRewardIcon.object")]
    public class PetMachineFreeSpinsRewardIconUiControl : LayoutElementUiControl
    {
        protected ControlNode _machineIconHolder;
        protected BitmapTextNode _freeSpinsValue;
        
        public PetMachineFreeSpinsRewardIconUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// A null icon is ignored. Each non-null call adds one more child and does not remove
        /// earlier ones, so repeated calls stack icons in the holder.
        /// </summary>
        public void SetMachineIcon(WebImageNode icon)
        {
            if (icon == null)
            {
                return;
            }
            
            _machineIconHolder.AddChild(icon);
        }
        
        public void SetFreeSpinsAmount(int value)
        {
            // Assigns the value as a number on the text renderer rather than as a preformatted
            // string.
            _freeSpinsValue.TextRenderer.Number = value;
        }

        protected override void InitializeComponents()
        {
            _machineIconHolder = _sceneObject.FindById<ControlNode>("machineIconHolder");
            _freeSpinsValue = _sceneObject.FindById<BitmapTextNode>("freeSpinsValue");
            
            base.InitializeComponents();
        }
    }
}
