/*
 * Represents one reel control and exposes its seventeen holder nodes in numeric order, container_0
 * first. Ids are looked up in InitializeComponents and gathered into the holder list in
 * OnInitialize, so the lookup has to come first for the list to hold the found nodes. Its
 * NotUniquePerMoment attribute takes AwmHelper.ReelsCount as its argument.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;

using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.AlwaysWinMachine
{
    [SceneResource("CollectiblesAlwaysWinMachine/AwmBonus/reel.object", SceneAspect.None)]
    [NotUniquePerMoment(AwmHelper.ReelsCount)]
    public class AwmReelItem : UiControl
    {

        /// <summary>
        /// Null until InitializeComponents finds the node with the matching "container_N" id.
        /// </summary>
        protected ControlNode _container_8 = null;
        protected ControlNode _container_7 = null;
        protected ControlNode _container_6 = null;
        protected ControlNode _container_5 = null;
        protected ControlNode _container_4 = null;
        protected ControlNode _container_3 = null;
        protected ControlNode _container_2 = null;
        protected ControlNode _container_1 = null;
        protected ControlNode _container_0 = null;
        protected ControlNode _container_16 = null;
        protected ControlNode _container_15 = null;
        protected ControlNode _container_14 = null;
        protected ControlNode _container_13 = null;
        protected ControlNode _container_12 = null;
        protected ControlNode _container_11 = null;
        protected ControlNode _container_10 = null;
        protected ControlNode _container_9 = null;

        /// <summary>
        /// Typed as ContainerNode while filled from ControlNode fields; AddRange accepts them
        /// through IEnumerable covariance, which requires ControlNode to derive from ContainerNode.
        /// </summary>
        private readonly List<ContainerNode> _holders = new List<ContainerNode>();


        public AwmReelItem(ContainerNode node) : base(node)
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Unlike the icon list in AwmIconUIControl, holders are added in numeric order, so
            // index k is container_k; the count of seventeen equals AwmHelper.HoldersListCount.
            _holders.AddRange(new List<ControlNode>
            {
                _container_0, _container_1, _container_2, _container_3, _container_4, _container_5, _container_6, _container_7, _container_8,
                    _container_9, _container_10, _container_11, _container_12, _container_13, _container_14, _container_15, _container_16
            });
        }
        /// <summary>
        /// Returns the internal list itself, not a copy, so any change a caller makes to it is seen
        /// by this reel.
        /// </summary>
        public List<ContainerNode> GetIconHolders()
        {
            return _holders;
        }

        /// <summary>
        /// Ids must match node names in the reel scene object; these lookups run before the base
        /// initialization.
        /// </summary>
        protected override void InitializeComponents()
        {
            _container_8 = _sceneObject.FindById<ControlNode>("container_8");
            _container_7 = _sceneObject.FindById<ControlNode>("container_7");
            _container_6 = _sceneObject.FindById<ControlNode>("container_6");
            _container_5 = _sceneObject.FindById<ControlNode>("container_5");
            _container_4 = _sceneObject.FindById<ControlNode>("container_4");
            _container_3 = _sceneObject.FindById<ControlNode>("container_3");
            _container_2 = _sceneObject.FindById<ControlNode>("container_2");
            _container_1 = _sceneObject.FindById<ControlNode>("container_1");
            _container_0 = _sceneObject.FindById<ControlNode>("container_0");
            _container_16 = _sceneObject.FindById<ControlNode>("container_16");
            _container_15 = _sceneObject.FindById<ControlNode>("container_15");
            _container_14 = _sceneObject.FindById<ControlNode>("container_14");
            _container_13 = _sceneObject.FindById<ControlNode>("container_13");
            _container_12 = _sceneObject.FindById<ControlNode>("container_12");
            _container_11 = _sceneObject.FindById<ControlNode>("container_11");
            _container_10 = _sceneObject.FindById<ControlNode>("container_10");
            _container_9 = _sceneObject.FindById<ControlNode>("container_9");
            
            base.InitializeComponents();
        }
    }
}
