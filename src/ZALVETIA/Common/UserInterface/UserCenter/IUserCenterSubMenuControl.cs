/*
 * A disposable sub menu control with a root node and a click event.
 */
using Monosyne.Scene.V3;
using System;

namespace ZALVETIA.Common.UserInterface.UserCenter
{
    public interface IUserCenterSubMenuControl : IDisposable
    {
        event Action OnClicked;
        AbstractNode Root { get; }
    }
}
