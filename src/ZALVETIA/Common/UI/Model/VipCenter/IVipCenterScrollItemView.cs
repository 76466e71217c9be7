/*
 * Lets a VIP center scroll item tell subscribers through an event when it is being disposed.
 */
using System;

namespace ZALVETIA.Common.UI.Model.VipCenter
{
	public interface IVipCenterScrollItemView
    {
        event Action Disposing;
    }
}
