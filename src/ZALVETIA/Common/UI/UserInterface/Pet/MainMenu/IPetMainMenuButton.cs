/*
 * Pet main-menu button that reports clicks through a parameterless Clicked event.
 */
using System;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Pet.MainMenu
{
    public interface IPetMainMenuButton
    {
        event Action Clicked;
    }
}
