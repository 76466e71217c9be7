/*
 * Disposable pot point control offering Anim, Disactive, a write-only pot price and an int pot
 * type.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter
{
    public interface IPointUiControl : IDisposable
    {
        void Anim();

        void Disactive();

        int PotPointPrice { set; }
        void SetPotType(int potType);
    }
}
