/*
 * Binds the blocker-level content scene object, named by a templated resource path, to a UI
 * control. It adds no nodes, events or states of its own, so every behaviour comes from the
 * UiControl base.
 */
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tools.Ext;
using Monosyne.Tools.TextRendering;
using Slots.Common.API.Model.Palace;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    [NotUniquePerMoment(2)]
    [DynamicSceneResource("Palace/Building/{top}BlockerLevelContent.object")]
    public class PalaceBlockerLevelContentUiControl : UiControl
    {
        public PalaceBlockerLevelContentUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Overridden only to call the base, so no child nodes are looked up here.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
