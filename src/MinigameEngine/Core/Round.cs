namespace MinigameEngine.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using ContentSystem.Scenes;
    using Infrastructure.Configuration;
    using Infrastructure.Enums;
    using Infrastructure.Executor;
    using Infrastructure.Interface;
    using Infrastructure.Messaging;
    using Infrastructure.Parameters;
    using Components;
    using Monosyne.Components;

    /// <summary>
    /// Round of engine.
    /// </summary>
    /// <seealso cref="EventBaseEntity" />
    /// <seealso cref="IRound" />
    /// <seealso cref="IDisposable" />
    public class Round : EventBaseEntity, IRound, IDisposable
    {
        /// <summary> The components </summary>
        private readonly IEnumerable<ComponentConfiguration> _componentConfigurations;

        /// <summary> The components </summary>
        private List<IRoundComponent> _components;

        /// <summary>The buttons components</summary>
        private List<IButtonsComponent> _buttonsComponent;

        /// <summary> The executor </summary>
        private MiniGameExecute _executer;

        /// <summary> The message </summary>
        private IRoundMessage _roundMessage;

        /// <summary> The loading awaiter </summary>
        private ManualResetEventSlim _loadingAwaiter;

        /// <summary> Service that provides necessary methods</summary>
        private readonly ICommonService _commonService;

        /// <summary> The resource manager </summary>
        private readonly IResourceManager _resourceManager;

        /// <summary> The version of related content</summary>
        private readonly SceneVersion _sceneVersion;

        /// <summary> Parameters processor </summary>
        private readonly ParametersProcessor _parametersProcessor;

        /// <summary> Raised when [on send message].</summary>
        public event EventHandler<IGameMessage> OnSendMessage;

        /// <summary> Raised when [on fihished] [the specified round message].</summary>
        public event EventHandler<IGameMessage> OnFihished;

        /// <summary> Raised when [on ended].</summary>
        public event EventHandler OnEnded;

        /// <summary>
        /// Initializes a new instance of the <see cref="Round"/> class.
        /// </summary>
        /// <param name="roundConfiguration">The round configurations.</param>
        /// <param name="templateHolder">The template provider.</param>
        /// <param name="service">The service.</param>
        /// <param name="resourceManager">The resource manager.</param>
        /// <param name="sceneVersion">The scene version.</param>
        public Round(RoundConfiguration roundConfiguration, TemplateHolder templateHolder, ICommonService service, IResourceManager resourceManager, SceneVersion sceneVersion)
        {
            _commonService = service;
            _resourceManager = resourceManager;
            _componentConfigurations = roundConfiguration.Components;
            _sceneVersion = sceneVersion;
            Name = roundConfiguration.Name;
            Type = roundConfiguration.Type;
            Jump = roundConfiguration.Jump;
            SceneFile = roundConfiguration.Scene;
            Return = roundConfiguration.Returns;
            SceneAlign = roundConfiguration.SceneAlign;
            DimPercent = roundConfiguration.DimPercent;
            IsFinalRound = roundConfiguration.IsFinalRound;
            if (roundConfiguration.ExecuteSection != null)
            {
                _executer = new MiniGameExecute(roundConfiguration.ExecuteSection, templateHolder, resourceManager);
            }
            _parametersProcessor = new ParametersProcessor(templateHolder.Parameters);
            if (roundConfiguration.ParametersSection != null)
            {
                _parametersProcessor.Add(ParametersParser.Load(roundConfiguration.ParametersSection));
            }
        }

        /// <summary>Gets the type.</summary>
        public RoundType Type { get; private set; }

        /// <summary>Gets the name of the round.</summary>
        public string Name { get; private set; }

        /// <summary>Gets the name of the scene file.</summary>
        public string SceneFile { get; private set; }

        /// <summary>
        /// Gets or sets the round scene.
        /// </summary>
        public GameComponent Scene { get; set; }

        /// <summary>Gets the scene alignment.</summary>
        public SceneAlign SceneAlign { get; private set; }

        /// <summary>Gets the return.</summary>
        public RoundReturn Return { get; private set; }

        /// <summary>
        /// Determines whether round is started.
        /// </summary>
        public bool IsStarted { get; private set; }

        /// <summary>
        ///   <para>Determines whether round is checked in jump</para>
        /// </summary>
        public bool Jump { get; private set; }

        /// <summary>Gets the dim percent.</summary>
        public double DimPercent { get; private set; }

        /// <summary>
        ///   <para>Determines whether this instence is final round</para>
        /// </summary>
        public bool IsFinalRound { get; private set; }

        /// <summary>Loads the specified round scene.</summary>
        /// <param name="roundScene">The round scene.</param>
        /// <param name="message">The init message.</param>
        public void Load(GameComponent roundScene, IRoundMessage message)
        {
            if (_executer != null)
            {
                _executer.OnExecuteEnded += OnExecuteEnded;
            }
            // Clears shared executes this round no longer uses before its scene is set up.
            SharedExecutes.Instance.ClearUnused(Name);
            Scene = roundScene;
            CenterScene(Scene);
            // Load blocks until the init message finishes executing; SetLoadAwaiter releases the
            // wait from OnExecuteEnded or for a null message. It runs on a background thread from
            // GoToRoundAsync.
            _loadingAwaiter = new ManualResetEventSlim();
            ProceedMessage(message);
            _loadingAwaiter.Wait();
            _loadingAwaiter.Dispose();
            _loadingAwaiter = null;
            // Components are built only after init, so the init message does not reach them in
            // Execute.
            _components = CreateComponents(roundScene);
            _buttonsComponent = _components.OfType<IButtonsComponent>().ToList();
            foreach (var c in _buttonsComponent)
            {
                c.OnTouch += OnUserTouch;
            }
            // Components start disabled and the round unstarted, even when its init message started it before
            // they were built: the engine starts it once it has taken the round, after its start animation.
            Pause();
        }

        /// <summary>Unloads round.</summary>
        public void Unload()
        {
            // Clears the scene file's resources in the resource manager; it does not detach the
            // scene or dispose components.
            _resourceManager.Clear(SceneFile);
            if (_executer != null)
            {
                _executer.OnExecuteEnded -= OnExecuteEnded;
            }
            if (_buttonsComponent != null)
            {
                foreach (var c in _buttonsComponent)
                {
                    c.OnTouch -= OnUserTouch;
                }
            }
        }

        /// <summary>
        ///   <para>proceed message</para>
        /// </summary>
        /// <param name="message">
        ///   <para>proceeding message</para>
        /// </param>
        public void ProceedMessage(IRoundMessage message)
        {
            if (message == null)
            {
                SetLoadAwaiter();
                return;
            }
            _roundMessage = message;
            // An unnamed message runs the executor element named after its Result.
            var methodName = (string.IsNullOrEmpty(message.Name)) ? message.Result.ToString() : message.Name;
            Execute(methodName, message);
        }

        /// <summary>Called when [execute ended].</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ExecuteArgs"/> instance containing the event data.</param>
        private void OnExecuteEnded(object sender, ExecuteArgs e)
        {
            SetLoadAwaiter();
            StartCore(_roundMessage);
            // The init execute only releases loading and may start the round; it raises no event.
            if (e.Element.Equals(MessageResult.InitRound.ToString()))
            {
                return;
            }

            // The end of the finish animation raises OnEnded, and the engine then tears the round
            // down.
            if (e.Element.Equals("FinishAnimation"))
            {
                RaiseEvent(OnEnded, EventArgs.Empty);
                return;
            }
            RaiseEvent(OnFihished, new Core.Messaging.GameMessage {RoundMessage = _roundMessage});
        }

        /// <summary>
        ///   <para>Start round</para>
        /// </summary>
        public void Start()
        {
            EnableComponents(true);
            IsStarted = true;
        }

        /// <summary>
        ///   <para>Plays the finish animation</para>
        /// </summary>
        /// <param name="message">The round message</param>
        public void PlayFinishAnimation(IRoundMessage message)
        {
            Execute("FinishAnimation", message);
        }

        /// <summary>
        ///   <para>Plays the start animation</para>
        /// </summary>
        /// <param name="message">The round message</param>
        public void PlayStartAnimation(IRoundMessage message)
        {
            Execute("StartAnimation", message);
        }

        /// <summary>
        ///   <para>Gets the selected info</para>
        /// </summary>
        public SelectionInfo GetSelectionInfo()
        {
            if (_buttonsComponent != null && _buttonsComponent.Any())
            {
                // Only the first buttons component reports selection info.
                return _buttonsComponent.First().GetSelectionInfo();
            }
            return null;
        }

        /// <summary>Pauses round execution and block user input.</summary>
        public void Pause()
        {
            EnableComponents(false);
            IsStarted = false;
        }

        /// <summary>
        /// cleanup round (temporary)
        /// </summary>
        /// <param name="cleanup">if set to <c>true</c> [cleanup]; otherwise, <c>false</c>.</param>
        public void Stop(bool cleanup)
        {
            EnableComponents(false);
            // The executor is cleaned only on full teardown; Stop(false) just blocks input.
            if ((_executer != null) && cleanup)
            {
                _executer.CleanUp(false);
            }
        }

        /// <summary>Освобождает ресурсы.</summary>
        public void Dispose()
        {
            // Unload runs first so event handlers are detached before the executor and components
            // are disposed.
            Unload();
            if (_executer != null)
            {
                _executer.Dispose();
                _executer = null;
            }
            if (_components != null)
            {
                foreach (var c in _components)
                {
                    c.Dispose();
                }
                _components.Clear();
            }
            if (_parametersProcessor != null)
            {
                _parametersProcessor.Dispose();
            }
        }

        /// <summary>Called when [user touch].</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The event.</param>
        /// <exception cref="ArgumentException">There are no buttons component</exception>
        private void OnUserTouch(object sender, SelectionEventArgs args)
        {
            if (!(sender is IButtonsComponent))
            {
                throw new ArgumentException("There are no buttons component");
            }
            var message = new Core.Messaging.GameMessage { SelectionArgs = args, RoundMessage = _roundMessage };
            // The final-round flag is the default; an active share component or any end-game
            // component forces the game end.
            message.IsEnded = IsFinalRound;
            var shareComponent =
                _components.OfType<IShareComponent>()
                    .FirstOrDefault(c => c.Source.Active);
            if (shareComponent != null)
            {
                message.IsShare = shareComponent.IsShare;
                message.IsEnded = true;
            }

            var endGameComponent =
                _components.OfType<IEndGameComponent>()
                    .FirstOrDefault();
            if (endGameComponent != null)
            {
                message.IsEnded = true;
            }
            RaiseEvent(OnSendMessage, message);
        }

        /// <summary>
        ///   <para>Execute method</para>
        /// </summary>
        /// <param name="method">
        ///   <para>method name</para>
        /// </param>
        /// <param name="message">The round message</param>
        private void Execute(string method, IRoundMessage message)
        {
            _parametersProcessor.ProceedMessage(message);
            if (_components != null)
            {
                foreach (var component in _components)
                {
                    component.ProceedMessage(message);
                }
            }
            if (_executer != null)
            {
                // A non-forced message cancels whatever the executor is running before it starts
                // the new method.
                if (!message.Force)
                {
                    _executer.CleanUp(false);
                }
                // True means the executor will raise OnExecuteEnded itself later; otherwise
                // completion is signalled at once below, so the loading wait is always released.
                if (_executer.Execute(Scene, method, message))
                {
                    return;
                }
            }

            OnExecuteEnded(this, new ExecuteArgs(method));
        }

        /// <summary>Creates the components.</summary>
        /// <param name="scene">The scene.</param>
        /// <returns>
        ///   <para>components collection</para>
        /// </returns>
        private List<IRoundComponent> CreateComponents(GameComponent scene)
        {
            var components = new List<IRoundComponent>();
            foreach (var componentConfiguration in _componentConfigurations)
            {
                if (componentConfiguration.Type == ComponentType.ButtonSet || componentConfiguration.Type == ComponentType.Share)
                {
                    // Default and Share configurations both become touchable components; unknown
                    // types are skipped.
                    var factory = new Core.Components.TouchableFactory(scene, _resourceManager);
                    components.Add(factory.Create(componentConfiguration));
                }
                if (componentConfiguration.Type == ComponentType.EndGame)
                {
                    components.Add(new Core.Components.EndGameComponent());
                }
            }
            return components;
        }

        /// <summary>Enables the components.</summary>
        /// <param name="enable">
        ///   <c>true</c> if enable; otherwise, <c>false</c>.</param>
        private void EnableComponents(bool enable)
        {
            if (_components != null)
            {
                foreach (IRoundComponent roundComponent in _components)
                {
                    roundComponent.Enable = enable;
                }
            }
        }

        /// <summary>Centers the scene.</summary>
        /// <param name="roundScene">The round scene.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        private void CenterScene(GameComponent roundScene)
        {
            if (SceneAlign == SceneAlign.None)
            {
                return;
            }
            switch (SceneAlign)
            {
                // Both centers the full position, then falls through to the Height fix; Width
                // centers and falls through too.
                case SceneAlign.Both:
                    _commonService.CenterSceneFullPosition(roundScene, roundScene.Game);
                    goto case SceneAlign.Height;
                case SceneAlign.Width:
                    _commonService.CenterScene(roundScene, roundScene.Game);
                    goto case SceneAlign.Height;
                case SceneAlign.Height:
                    _commonService.FixSlotCoordinateSystemPosition(roundScene);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }

        /// <summary>Sets the load awaiter.</summary>
        private void SetLoadAwaiter()
        {
            if (_loadingAwaiter != null)
            {
                _loadingAwaiter.Set();
            }
        }

        /// <summary>Starts the core.</summary>
        /// <param name="message">The message.</param>
        private void StartCore(IRoundMessage message)
        {
            // Only a fresh init starts the round automatically; a restored round waits for the
            // engine to start it, as does a round loaded with no message.
            if ((message?.Result == MessageResult.InitRound) && (message.IsRestore == false))
            {
                Start();
            }
        }
    }
}
