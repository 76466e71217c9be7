using System;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>
    /// A round component that raises OnTouch when the user picks a button and reports the current
    /// selection.
    /// </summary>
    public interface IButtonsComponent : IRoundComponent, IDisposable
    {
        SelectionInfo GetSelectionInfo();
        string Name { get; }
        /// <summary>
        /// User Selection event of buttons component.
        /// Raised when the user selects a button.
        /// </summary>
        event EventHandler<SelectionEventArgs> OnTouch;

        /// <summary>
        /// Button component type, determines what value should send to the round containter and what value should return.
        /// </summary>
        /// <see cref="SelectionEventArgs"/>
        SendType SendValue { get; }

    }
}
