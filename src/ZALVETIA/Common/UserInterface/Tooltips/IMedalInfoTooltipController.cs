/*
 * A disposable controller that takes parent and placeholder nodes and a legacy points value, and
 * shows itself asynchronously.
 */
using System;
using Monosyne.Scene.V3;
using Task = System.Threading.Tasks.Task;

namespace ZALVETIA.Common.UserInterface.Tooltips
{
    public interface IMedalInfoTooltipController
        : IDisposable 
    {
        void Initialize(ContainerNode parent, ContainerNode placeholder);

        void SetLegacyPoints(double legacyPoints);

        Task ShowAsync();
    }
}
