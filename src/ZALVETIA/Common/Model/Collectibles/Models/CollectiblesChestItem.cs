/*
 * Lets callers show or hide a chest through two actions given at construction, without holding the
 * view itself; if an action is null, that call does nothing.
 */
using System;

namespace ZALVETIA.Common.Model.Collectibles.Models
{
    public class CollectiblesChestItem
    {
        private event Action SetShow;
        private event Action SetHide;

        public CollectiblesChestItem(Action setShow, Action setHide)
        {
            SetShow = setShow;
            SetHide = setHide;
        }

        public void Show()
        {
            SetShow?.Invoke();
        }

        public void Hide()
        {
            SetHide?.Invoke();
        }
    }
}
