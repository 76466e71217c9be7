/*
 * Declares the loading overlay controller: it has async initialization, a current context name and
 * a global overlay call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Slots.Common.Controllers;

namespace ZALVETIA.Common.UserInterface.Overlay
{
    public interface ILoadingOverlayController : IDisposable
    {
        string CurrentOverlayContext { get; }
        
        /// <summary>
        /// The caller attributes let the compiler fill in the calling file, line and member when
        /// those arguments are omitted. The returned IDisposable can be scoped with a using
        /// statement.
        /// </summary>
        IDisposable ShowGlobalOverlay(string contextName = null, OverlaySettings overlaySettings = null,
            [CallerFilePath]string filePath = null, [CallerLineNumber]int lineNumber = 0, [CallerMemberName]string memberName = "");
        
        Task InitializeAsync();
    }
}
