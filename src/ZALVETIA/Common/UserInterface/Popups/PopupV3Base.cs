/*
 * Holds the lifecycle shared by all popups. Open raises OnOpened. Close(result) raises OnClosed.
 * The parameterless Close and back navigation both close with default(T). Disposal cancels the
 * token that subclasses pass to async work.
 */
using System;
using System.Threading;
using Slots.Common;
using Slots.Common.Navigation;
using Slots.Common.Screen;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.Model.SceneBehaviors;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups
{
    public abstract class PopupV3Base<T> : UiControl,
        IPopupV3<T>,
        INavigationBackSupport,
        ISceneBehaviorTarget<CloseBehavior>,
        IChangeOrientationSupport
    {
        /// <summary>
        /// Cancelled in Dispose. Subclasses hand it to async loads such as icon fetching.
        /// </summary>
        protected readonly CancellationToken _cancelationToken;
        private readonly CancellationTokenSource _disposeTokenSource = new CancellationTokenSource();

        protected PopupV3Base(ContainerNode node) : base(node)
        {
            Content = this;
            // The popup's id is its runtime type name, for example "QuadXpEndPopup".
            Id = GetType().Name;

            _cancelationToken = _disposeTokenSource.Token;
        }

        /// <summary>
        /// Both of these events start with an empty handler, so raising them needs no null check.
        /// OnNavigatedBack has no default and is invoked conditionally.
        /// </summary>
        public event Action OnOpened = () => { };
        public event Action OnNavigatedBack;

        public ContainerNode Content { get; }

        public virtual OrientationInPortrait OrientationInPortrait => OrientationInPortrait.LockPortait;

        public void Open()
        {
            OnOpened();
        }

        public virtual void Close(T result)
        {
            OnClosed(result);
        }

        public event Action<T> OnClosed = (result => { });

        public virtual void Close()
        {
            Close(default(T));
        }

        /// <summary>
        /// Raises OnNavigatedBack, closes with default(T), which is false for bool popups, and
        /// reports the back action as handled.
        /// </summary>
        public virtual bool OnNavigateBack()
        {
            OnNavigatedBack?.Invoke();
            Close();
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // The token is cancelled before base disposal runs.
            _disposeTokenSource.Cancel();
            base.Dispose(disposing);
        }
    }
}
