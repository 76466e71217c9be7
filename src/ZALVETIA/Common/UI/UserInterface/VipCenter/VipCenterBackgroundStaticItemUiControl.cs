/*
 * Scroll item control tied to a scene resource; when its components initialize, it looks up the
 * background holder node by id in the loaded scene object, then continues with the base
 * initialization.
 */
using System;
using ZALVETIA.Common.UI.Model.VipCenter;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.VipCenter
{
    [NotUniquePerMoment(4)]
    [SceneResource("VipCenter/MainScreen/bgStaticItem.object")]
    public class VipCenterBackgroundStaticItemUiControl : ScrollItemUiControl, IDataView<VipCenterItemModelBase>, IScrollItem, IDisposable
    {
        /// <summary>
        /// Null until InitializeComponents runs and assigns it from the scene object.
        /// </summary>
        protected ControlNode _bgStaticItemHolder;

        public VipCenterBackgroundStaticItemUiControl(ContainerNode root) : base(root) { }

        public void SetData(VipCenterItemModelBase model)
        {
        }

        protected override void InitializeComponents()
        {
            _bgStaticItemHolder = _sceneObject.FindById<ControlNode>("bgStaticItemHolder");
            base.InitializeComponents();
        }
        
    }
}
