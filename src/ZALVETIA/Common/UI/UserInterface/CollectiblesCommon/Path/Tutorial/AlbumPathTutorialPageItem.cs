/*
 * A tutorial page with no behavior of its own: SetData ignores its model, and InitializeComponents
 * only calls the base.
 */
using System;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Models;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Path.Tutorial
{
    [NotUniquePerMoment(4)]
    [DynamicSceneResource("{CalroVio}/PathTutorial/page{0}.object")]
    public class AlbumPathTutorialPageItem : ScrollItemUiControl, IDataView<Object>
    {
        public AlbumPathTutorialPageItem(ContainerNode root) : base(root)
        {
        }

        public void SetData(object model)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
