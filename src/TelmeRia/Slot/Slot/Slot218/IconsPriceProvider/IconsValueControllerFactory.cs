/*
 * Builds an IconsValueController and runs its Initialize before returning it, so callers receive a
 * controller whose text lookup is ready for updates.
 */
using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot218.IconsPriceProvider
{
    public class IconsValueControllerFactory : IIconsValueControllerFactory
    {
        public IIconsValueController Create(IIconModel iconModel, IEnumerable<int> iconIds, string textId)
        {
            var result = new IconsValueController(iconModel, iconIds, textId);
            result.Initialize();
            return result;
        }
    }
}
