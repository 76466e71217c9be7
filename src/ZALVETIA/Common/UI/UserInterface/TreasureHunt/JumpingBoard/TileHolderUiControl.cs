/*
 * Wraps a stone tile scene object as a layout element, exposing its inner holder node so other
 * code can place content on it, and carrying an integer Type set by callers.
 */
using System;
using System.Runtime.CompilerServices;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Ext;
using Monosyne.Tweens;
using Monosyne.Tweens.Interpolation.Impl;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.JumpingBoard
{
    [NotUniquePerMoment(12)]
    [DynamicSceneResource(path: "TreasureHunt/BoardScene/stoneTile{1}.object")]
    public class TileHolderUiControl : LayoutElementUiControl
    {
        protected ControlNode _holderStone1;

        /// <summary>
        /// Exposes the ControlNode found in InitializeComponents as a ContainerNode; it is null
        /// until that lookup has run.
        /// </summary>
        public ContainerNode Holder => _holderStone1;
        
        /// <summary>
        /// Only stored; nothing in this class reads it.
        /// </summary>
        public int Type { get; set; }

        public TileHolderUiControl(BoundsLayoutElementNode rootNode) :
            base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            _holderStone1 = _sceneObject.FindById<ControlNode>("holderStone1");
            
            base.InitializeComponents();
        }
    }
}
