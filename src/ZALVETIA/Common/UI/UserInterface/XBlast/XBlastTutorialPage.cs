/*
 * Builds tutorial pages that show web images. The factory stores a list of images through
 * SetPages. GetPage then creates and initializes a new page for each request and places the image
 * at that index in the page's placeholder.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.XBlast
{
    [SceneResource("XBlast/Tutorial/page.object"), NotUniquePerMoment(3)]
    public class XBlastTutorialPage : ScrollItemUiControl, IDataView<object>
    {
		/// <summary>
		/// Set by InitializeComponents; the placeholder is found inside this node, so it is looked
		/// up first.
		/// </summary>
		protected ControlNode _page;
        protected ControlNode _placeholderPage;

        public ContainerNode Page
        {
            get { return _page; }
        }

        public ContainerNode PlaceholderPage
        {
            get { return _placeholderPage; }
        }

        public XBlastTutorialPage(ContainerNode root) : base(root)
        {
        }

        /// <summary>
        /// Left empty: page content comes from the factory, not from a model.
        /// </summary>
        public void SetData(object model)
        {   
        }

        protected override void InitializeComponents()
        {
            _page = _sceneObject.FindById<ControlNode>("page");
            _placeholderPage = _page.FindById<ControlNode>("placeholderPage");

            base.InitializeComponents();
        }
    }

    public class XBlastTutorialPageFactory : ITutorialPageFactory
    {
        private readonly IUiControlFactory _uiControlFactory;
        private List<WebImageNode> _assets;

        public XBlastTutorialPageFactory(IUiControlFactory uiControlFactory)
        {
            _uiControlFactory = uiControlFactory;
        }

        /// <summary>
        /// Must run before GetPage, which reads _assets.
        /// </summary>
        public void SetPages(List<WebImageNode> assets)
        {
            _assets = assets;
        }

        public T GetPage<T>(int index) where T : ScrollItemUiControl
        {
            // A new page is made on every call; pages are not cached by index.
            var page = _uiControlFactory.CreateAndInitialize<XBlastTutorialPage>();

            // An index past the end yields a page with an empty placeholder, e.g. with 2 assets,
            // index 2 gives a blank page.
            if (_assets.Count > index)
            {
                page.PlaceholderPage.AddChild(_assets[index]);
            }

            // The "as" cast returns null when T is not XBlastTutorialPage or one of its base
            // types.
            return page as T;
        }
    }
}
