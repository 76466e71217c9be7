/*
 * Promocode inbox item whose background node the caller supplies and whose bounds are exposed as a
 * Rectangle.
 */
using System;
using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Promocodes
{
    public interface IPromocodeWithBgUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void SetBackground(AbstractNode abstractNode);
        Rectangle Bounds { get; }
    }
}
