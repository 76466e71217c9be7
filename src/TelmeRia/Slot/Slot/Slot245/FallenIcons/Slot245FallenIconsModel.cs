/*
 * Ordered list of per-iteration items that the fallen-icons processor goes through in turn; the
 * list given to the constructor is stored as it is.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public class Slot245FallenIconsModel
    {
        #region Properties

        public IList<Slot245FallenIconsItemModel> Iterations { get; }

        #endregion

        #region Ctors

        public Slot245FallenIconsModel ( IList<Slot245FallenIconsItemModel> iterations )
        {
            Iterations = iterations;
        }

        #endregion
    }
}
