/*
 * Declares a main page that raises an event on bingo board clicks.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.Hercules.MainPage
{
    public interface IHerculesAlbumMainPage
    {
        #region Events

        event Action BingoBoardClick;

        #endregion
    }
}
