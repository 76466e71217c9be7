/*
 * Base page for the star converter tutorial: a scroll item that also serves as a data view, loaded
 * from the page scene resource given in its attribute.
 */
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.Tutorial.Pages
{
    [DynamicSceneResource("{LantavexJourney}/StarConverterTutorial/page{1}.object", SceneAspect.None)]
    [NotUniquePerMoment(6)]
    public class StarConverterTutorialPage : ScrollItemUiControl, IDataView<object>
    {
        public StarConverterTutorialPage(ContainerNode root) : base(root)
        {
        }

        /// <summary>
        /// Takes any model and leaves the page unchanged; subclasses receive their values through
        /// their own setters.
        /// </summary>
        public void SetData(object model)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
