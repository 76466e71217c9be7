/*
 * Creates a value controller from an icon model, a set of icon ids and a text id.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot218.IconsPriceProvider {
    public interface IIconsValueControllerFactory {
        IIconsValueController Create(IIconModel iconModel, IEnumerable<int> iconIds, String textId);
    }
}
