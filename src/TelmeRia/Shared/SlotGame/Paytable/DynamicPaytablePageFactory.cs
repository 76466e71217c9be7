using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Screen;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.SlotGame.Paytable
{
    /// <summary>
    /// Builds the pages of the paytable with dynamic assets: page i shows background image i; a page past the
    /// images stays empty. It owns the images it was given and disposes them with itself.
    /// </summary>
    public class DynamicPaytablePageFactory : ITutorialPageFactory, IDisposable
    {
        private readonly IUiControlFactory _uiControlFactory;
        private List<SpriteNode> _backgroundImages = new List<SpriteNode>();

        public DynamicPaytablePageFactory(IUiControlFactory uiControlFactory)
        {
            _uiControlFactory = uiControlFactory;
        }

        public void SetBackgroundImages(List<SpriteNode> backgroundImages)
        {
            _backgroundImages = backgroundImages;
        }

        public T GetPage<T>(int index) where T : ScrollItemUiControl
        {
            var page = _uiControlFactory.CreateAndInitialize<DynamicPaytablePageItem>();

            if (_backgroundImages.Count > index)
            {
                page.PlaceholderPage.AddChild(_backgroundImages[index]);
            }

            return page as T;
        }

        public void Dispose()
        {
            foreach (var image in _backgroundImages)
            {
                image.Dispose();
            }
        }
    }
}
