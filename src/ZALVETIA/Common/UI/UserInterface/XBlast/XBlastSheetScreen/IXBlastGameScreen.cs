/*
 * XBlast game screen contract that exposes its buttons, its background and the names of the
 * default, win, grand win and lose states, with ButtonClicked carrying an int.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.XBlast.XBlastSheetScreen
{
    public interface IXBlastGameScreen
    {
        event Action<int> ButtonClicked;
        IList<XBlastGameButton> Buttons { get; }
        ControlNode Background { get; }
        string DefaultState { get; }
        string WinState { get; }
        string GrandWinState { get; }
        string LoseState { get; }
    }
}
