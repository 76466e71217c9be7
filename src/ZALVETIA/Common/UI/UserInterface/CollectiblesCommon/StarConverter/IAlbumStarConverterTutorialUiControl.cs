/*
 * Star converter tutorial content view with a result of type T. InitializeTutorialData defaults
 * its data to null, so it can be called with no argument.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.Tutorial;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter
{
    public interface IAlbumStarConverterTutorialUiControl<T> : IContentViewWithResult<T>, IContentView, IDisposable
    {
        void InitializeTutorialData(StarConverterTutorialData data = null);
    }
}
