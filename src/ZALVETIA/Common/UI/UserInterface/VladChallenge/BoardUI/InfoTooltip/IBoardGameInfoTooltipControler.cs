/*
 * Tooltip controller contract: Initialize takes the parent scene, the tooltip node and show and
 * hide callbacks, and ShowAsync and HideAsync run asynchronously.
 */
using System;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.VladChallenge.BoardUI.InfoTooltip
{
    public interface IBoardGameInfoTooltipControler : IDisposable
    {
        void Initialize(ControlNode parentScene, ControlNode tooltip, Action show, Action hide);
        Task ShowAsync();
        Task HideAsync();
    }
}
