/*
 * Reference-counts requests for a shared loading overlay and shows it through the game's component
 * manager. ShowGlobalOverlay takes one of three paths from OverlaySettings. It returns a
 * do-nothing handle, adds and later removes an empty non-transparent node for each request, or
 * shows the spinner control. The spinner is added only when the counter rises from zero and
 * removed when a dispose action brings it back to zero. InitializeAsync must have created the
 * spinner control before a spinner request is served. Requests arrive by direct call or as
 * ShowGlobalOverlayEvent messages from the event aggregator, and the counter also answers back
 * navigation.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Facebook.XA;
using Slots.Common;
using Slots.Common.Controllers;
using Slots.Common.Events;
using Slots.Common.Navigation;
using Slots.Common.Scene.Components;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Overlay
{
    /// <inheritdoc />
    /// <summary>
    /// Controls the loading overlay scene. Increments a counter for each `ShowGlobalOverlay` request
    /// and decrements when the disposable reference returned by `ShowGlobalOverlay` is disposed. The
    /// overlay should not be visible if counter = 0, which allows multiple overlays to be shown at once.
    /// </summary>
    public class LoadingOverlayController : ILoadingOverlayController, IDisposable, INavigationBackSupport, IListener<ShowGlobalOverlayEvent>
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(LoadingOverlayController));

        private readonly SlotsGame _game;
        private readonly INavigationStackService _navigationStackService;
        private readonly IUiControlFactory _uiControlFactory;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Number of open spinner requests; invisible and NoOverlay requests never change it.
        /// </summary>
        private int _counter;
        /// <summary>
        /// Handle shared by every spinner request made while the counter is above zero; a new one
        /// is built only by the request that starts from zero.
        /// </summary>
        private IDisposable _currentOverlaySource;
        /// <summary>
        /// Created once by InitializeInternalAsync and reused across every show and hide cycle.
        /// </summary>
        private LoadingOverlayUiControl _overlayUiControl;

        private bool IsShowing => _counter > 0;

        /// <inheritdoc />
        public string CurrentOverlayContext { get; private set; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="game">Instance of Game</param>
        /// <param name="navigationStackService">Navigation stack service</param>
        /// <param name="uiControlFactory">UI control factory</param>
        /// <param name="eventAggregator">Event aggregator whose overlay requests it shows</param>
        public LoadingOverlayController(SlotsGame game,
                                        INavigationStackService navigationStackService,
                                        IUiControlFactory uiControlFactory,
                                        IEventAggregator eventAggregator)
        {
            _game = game;
            _navigationStackService = navigationStackService;
            _uiControlFactory = uiControlFactory;
            _eventAggregator = eventAggregator;
            // Subscribes to overlay events and, below, registers as an app-modal view; Dispose
            // undoes both.
            _eventAggregator.AddListener(this);
            CurrentOverlayContext = string.Empty;

            _navigationStackService.RegisterView(this, NavigationMode.AppModal);
        }

        /// <inheritdoc />
        public async Task InitializeAsync()
        {
            // _overlayUiControl being non-null is a valid "precondition" to mark initialized status here
            if (_overlayUiControl != null)
            {
                return;
            }

            await InitializeInternalAsync();
        }

        private async Task InitializeInternalAsync()
        {
            _overlayUiControl = await _uiControlFactory.CreateAndInitializeAsync<LoadingOverlayUiControl>();
        }

        /// <inheritdoc />
        public IDisposable ShowGlobalOverlay(string contextName = null,
                                             OverlaySettings overlaySettings = null,
                                             [System.Runtime.CompilerServices.CallerFilePath] string filePath = null,
                                             [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0,
                                             [System.Runtime.CompilerServices.CallerMemberName] string memberName = "")
        {
            overlaySettings = overlaySettings ?? OverlaySettings.SpinnerOverlay;

            // 0. No overlay
            if (overlaySettings == OverlaySettings.NoOverlay)
            {
                return new DisposableSource(() => { });
            }

            var contextLogItem = !string.IsNullOrWhiteSpace(contextName)
                ? contextName
                : $"{lineNumber} {Path.GetFileNameWithoutExtension(filePath)}.{memberName}()";

            // 1. Invisible overlay
            if (overlaySettings == OverlaySettings.InvisibleOverlay)
            {
                Log.Trace($"LoadingOverlay SHOW InvisibleOverlay ({contextLogItem})");

                // Each invisible request gets its own node and removes it in its own handle, apart
                // from the counter, CurrentOverlayContext and the spinner.
                var hackyNode = new AbstractNode(_game);
                _game.ComponentManager.Add(hackyNode, new ComponentOption
                {
                    Mode = Mode.Remove | Mode.ShowHide,
                    Transparent = false
                });

                return new DisposableSource(() =>
                {
                    _game.ComponentManager.Remove(hackyNode, ComponentRemoveMode.ByReparent);

                    Log.Trace($"LoadingOverlay HIDE InvisibleOverlay({contextLogItem})");
                });
            }

            // 2. Visible overlay
            if (!IsShowing)
            {
                // The spinner is centred from the projection planes, e.g. planes of 1920 by 1080
                // place it at 960, 540.
                var src = _game.RenderContext.DeviceContext.ProjectionState.Description.Planes;

                Log.Trace($"LoadingOverlay SHOW SpinnerOverlay ({contextLogItem})");

                _overlayUiControl.TransformModel.Position = new Vector2D(src.Width / 2,
                                                                         src.Height / 2);

                // Hides the loader graphics now and shows them after 200 ms only if a request is
                // still open, so overlays released sooner never show the spinner graphics.
                MakeVisibleWithTimeout(200);
                _game.ComponentManager.Add(_overlayUiControl, new ComponentOption
                {
                    Mode = Mode.Remove | Mode.ShowHide,
                    Transparent = false
                });

                CurrentOverlayContext = contextLogItem;

                // Each run of this action decrements the counter, and only the run that reaches
                // zero removes the control and clears the context; with two open requests the
                // first release logs LEAVE EXISTING and the second hides.
                _currentOverlaySource = new DisposableSource(() =>
                {
                    _counter--;
                    if (_counter == 0)
                    {
                        _game.ComponentManager.Remove(_overlayUiControl);
                        Log.Trace($"LoadingOverlay HIDE SpinnerOverlay ({contextLogItem})");

                        CurrentOverlayContext = string.Empty;
                    }
                    else
                    {
                        Log.Trace($"LoadingOverlay LEAVE EXISTING");
                    }
                });
            }
            else
            {
                Log.Trace($"LoadingOverlay USE EXISTING ({contextLogItem})");
            }

            // MakeVisibleWithTimeout has already returned at its await by this point, so its
            // delayed IsShowing check sees a count that includes this request.
            _counter++;

            // Later requests get this same object back; the counter, not the handle's identity,
            // tracks how many are open.
            return _currentOverlaySource;
        }

        private async void MakeVisibleWithTimeout(int timeout)
        {
            _overlayUiControl.LoaderContainer_Hide();
            await Task.Delay(timeout);
            if (IsShowing)
            {
                _overlayUiControl.LoaderContainer_Show();
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Disposes the spinner control, then unregisters from navigation and from the event
            // aggregator.
            _overlayUiControl.Dispose();
            _navigationStackService.UnregisterView(this);
            _eventAggregator.RemoveListener(this);
        }

        /// <summary>
        /// An overlay asked for through the event aggregator (a slot bringing up a bonus).
        /// </summary>
        public void Handle(ShowGlobalOverlayEvent message) => message.Overlay = ShowGlobalOverlay();

        /// <inheritdoc />
        public bool OnNavigateBack()
        {
            // True while any spinner request is open; invisible and NoOverlay requests never make
            // it true.
            return IsShowing;
        }
    }
}
