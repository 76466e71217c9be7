/*
 * A disposable sub menu exposing placeholder nodes for its tutorial and close buttons.
 */
using Monosyne.Scene.V3;
using System;

namespace ZALVETIA.Common.UserInterface.UserCenter
{
    public interface ISubMenuContainer : IDisposable
    {
        ContainerNode TutorialButtonPlaceholder { get; }

        ContainerNode CloseButtonPlaceholder { get; }
    }
}
