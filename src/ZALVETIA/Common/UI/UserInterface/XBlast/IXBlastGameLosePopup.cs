/*
 * XBlast lose popup contract that completes with a Unit result and takes three lines of
 * out-of-picks text.
 */
using System;
using Monosyne;   
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.XBlast
{
    public interface IXBlastGameLosePopup : IContentViewWithResult<Unit>, IDisposable
    {
        void SetTexts(string outOfPicksLine1,
                      string outOfPicksLine2,
                      string outOfPicksLine3);
    }
}
