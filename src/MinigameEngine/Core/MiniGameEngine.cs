namespace MinigameEngine.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using ContentSystem.Scenes;
    using Infrastructure.Configuration;
    using Infrastructure.Enums;
    using Infrastructure.Executor;
    using Infrastructure.Executor.Extensions;
    using Infrastructure.Interface;
    using Infrastructure.Messaging;
    using Monosyne.Components;
    using ReelsEngine.V2ToV3Migration;
    using InitRoundMessage = Messaging.RoundMessage;
    using NextRoundMessage = Messaging.NextRoundMessage;
    using UserMessage = Core.Messaging.GameMessage;
    using Components;

    /// <summary>
    /// Mini game engine.
    /// </summary>
    /// <seealso cref="EventBaseEntity" />
    /// <seealso cref="IMiniGame" />
    /// <seealso cref="IDisposable" />
    public class MiniGameEngine : EventBaseEntity, IMiniGame, IDisposable
    {
        #region fields

        /// <summary> The root scene </summary>
        private readonly GameComponent _rootScene;

        /// <summary> The list of rounds collection</summary>
        private readonly List<IRound> _delayRemoveRounds;

        /// <summary> The round collection </summary>
        private readonly List<IRound> _roundCollection;

        /// <summary> Resource manager </summary>
        private readonly IResourceManager _resourceManager;

        /// <summary> The query </summary>
        private readonly Helpers.QueueManager<IMessageCore> _queue;

        /// <summary> Фон затемнения фона </summary>
        private IFadeElement _dimmedScene;

        /// <summary>Служебный сервис</summary>
        private readonly ICommonService _service;

        /// <summary> Token of cancelation for load rounds</summary>
        private CancellationTokenSource _tokenSource;

        /// <summary> Token of cancelation for load rounds</summary>
        private CancellationToken _token;

        #endregion

        #region events

        /// <summary> Raised when [on game ended]. </summary>
        public event EventHandler<IGameMessage> OnGameEnded;

        /// <summary> Raised when [on round ready]. </summary>
        public event EventHandler<RoundReadyEventArgs> OnRoundReady;

        /// <summary>
        ///   <para>Raised when [on round loaded].</para>
        /// </summary>
        public event EventHandler OnRoundLoaded;

        /// <summary> Raised when [on user choice]. </summary>
        public event EventHandler<SelectionEventArgs> OnUserSelection;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MiniGameEngine"/> class.
        /// </summary>
        /// <param name="rootScene">Корневая сцена игры</param>
        /// <param name="configuration">Конфигурация игры </param>
        /// <param name="fadeElement">The fade element.</param>
        /// <param name="service">служебный сервис</param>
        /// <param name="resourceManager">The resource manager.</param>
        /// <param name="sceneVersion">The scene version.</param>
        public MiniGameEngine(GameComponent rootScene, MiniGameConfiguration configuration, IFadeElement fadeElement, ICommonService service, IResourceManager resourceManager, SceneVersion sceneVersion)
        {
            _dimmedScene = fadeElement;
            _service = service;
            _resourceManager = resourceManager;
            _queue = new Helpers.QueueManager<IMessageCore>();
            _rootScene = rootScene;
            _roundCollection = new List<IRound>();
            _delayRemoveRounds = new List<IRound>();
            // One template holder is shared by every round built here, so all rounds resolve
            // templates and base parameters from the same configuration.
            var templates = new TemplateHolder(configuration.TemplateConfiguration);
            // Rounds are created once in configuration order; their list position is the index
            // used by round messages, CurrentRoundIndex and inner-round draw order.
            foreach (var roundConfiguration in configuration.Rounds)
            {
                var round = new Round(roundConfiguration, templates, service, resourceManager, sceneVersion);
                _roundCollection.Add(round);
            }
            // A single token covers every background load; it is cancelled only in Dispose, after
            // which failed loads are swallowed instead of rethrown.
            _tokenSource = new CancellationTokenSource();
            _token = _tokenSource.Token;
        }

        /// <summary>
        /// Gets the current round.
        /// </summary>
        public IRound CurrentRound { get; private set; }

        /// <summary>Gets the index of the current round.</summary>
        public int CurrentRoundIndex => _roundCollection.IndexOf(CurrentRound);

        /// <summary>Gets the index of the last round.</summary>
        public int LastRoundIndex => _roundCollection.Count - 1;

        /// <summary>
        ///   <para>start current round</para>
        /// </summary>
        /// <param name="initMessage">
        ///   <para>init round by message</para>
        /// </param>
        /// <param name="messages">
        ///   <para>additional messages</para>
        /// </param>
        /// <exception cref="System.ArgumentException">Round not loaded.</exception>
        public void Start(INextRoundMessage initMessage, IEnumerable<IMessageCore> messages = null)
        {
            // A round must be loaded first, either through LoadRound or by GoToRoundAsync setting
            // CurrentRound before it calls Start.
            if (CurrentRound == null)
            {
                throw new ArgumentException("Round not loaded.");
            }
            // SubscribeRound removes the handlers before adding them, so repeated Start calls on
            // the same round never double the finished and send-message handlers.
            SubscribeRound(CurrentRound);
            // The start animation message is queued ahead of any extra messages, so it runs first;
            // it copies its data from the round message carried by initMessage.
            if (initMessage.PlayStartAnimation)
            {
                var startAnimationMessage = new InitRoundMessage(MessageResult.StartAnimation);
                startAnimationMessage.InitFromRoundMessage((InitRoundMessage)initMessage.RoundMessage);
                _queue.Enqueue(startAnimationMessage);
            }
            if (messages != null)
            {
                _queue.Enqueue(messages);
            }
            // Only the head of the queue is processed now; later messages wait until the round
            // reports it has finished and OnRoundFihished pulls the next one.
            ProceedQuery();
        }

        /// <summary>Stops the execution of the game.</summary>
        public void Stop()
        {
            CurrentRound?.Stop(false);
        }

        /// <summary>
        /// pause of current game 
        /// </summary>
        /// <param name="pause">if set to <c>true</c> [pause].</param>
        public void Pause(bool pause)
        {
        }

        /// <summary>
        ///   <para>proceed round</para>
        /// </summary>
        /// <param name="message">Proceeding message</param>
        /// <param name="forse">Forse of change message</param>
        public void ProceedMessage(IMessageCore message, bool forse = false)
        {
            // Forced messages skip the queue and run at once, even while an earlier message is
            // still busy.
            if (forse || message.Force)
            {
                ProceedMessageCore(message);
                return;
            }

            // The queue may hold the message back and return null, in which case nothing runs now.
            IMessageCore proceedMessage = _queue.Proceed(message);
            if (proceedMessage != null)
            {
                ProceedMessageCore(proceedMessage);
            }
        }

        /// <summary>
        ///   <para>proceed round</para>
        /// </summary>
        /// <returns>
        ///   <para>Offers next message in query</para>
        /// </returns>
        private bool ProceedQuery()
        {
            var proceedMessage = _queue.Proceed();
            if (proceedMessage != null)
            {
                ProceedMessageCore(proceedMessage);
            }
            // The return value tells OnRoundFihished whether a queued message was started, so it
            // only reports the round ready when the queue is drained.
            return proceedMessage != null;
        }

        /// <summary>
        ///   <para>proceed round</para>
        /// </summary>
        /// <param name="message">The message</param>
        private void ProceedMessageCore(IMessageCore message)
        {
            // A next-round message switches rounds instead of being passed to the current round.
            var nextRoundMessage = message as INextRoundMessage;
            if (nextRoundMessage != null)
            {
                GoToRound(nextRoundMessage);
                return;
            }

            // Any other message reaches the round as an IRoundMessage, or as null if it is not
            // one; Round treats null as a bare release of its loading wait.
            CurrentRound?.ProceedMessage(message as IRoundMessage);
        }

        /// <summary>
        ///   <para>Go to round by message</para>
        /// </summary>
        /// <param name="initMessage">
        ///   <para>The message</para>
        /// </param>
        private void GoToRound(INextRoundMessage initMessage)
        {
            // An index at or past Count is rejected here; after disposal
            // the bad index is ignored rather than thrown.
            if (_roundCollection.Count <= initMessage.Index)
            {
                if (_token.IsCancellationRequested)
                {
                    return;
                }
                throw new ArgumentException("There are not avaiable round.");
            }

            // Fire-and-forget: the round switch finishes later on a background load, so callers
            // return before the new round is current.
            GoToRoundAsync(initMessage);
        }

        /// <summary>
        /// Loads round by id.
        /// </summary>
        /// <param name="message">The message for load round.</param>
        /// <param name="isDisplayNextRound">Is display next round when show next rounds.</param>
        public void LoadRound(INextRoundMessage message, bool isDisplayNextRound)
        {
            // Synchronous load on the caller's thread, with no finish animation, queue clearing or
            // Start; the caller starts the round afterwards.
            CurrentRound = LoadRoundCore(message.Index, message.RoundMessage, isDisplayNextRound);
            RaiseEvent(OnRoundLoaded, EventArgs.Empty);
        }

        /// <summary>
        ///   <para>Returns SelectedInfo for round index</para>
        /// </summary>
        /// <param name="i">
        ///   <para>Round Index</para>
        /// </param>
        /// <returns>
        ///   <para>SelectionInfo</para>
        /// </returns>
        /// <exception cref="System.ArgumentException">There are not avaiable round.</exception>
        public SelectionInfo GetSelectionInfo(int i)
        {
            // An index at or past Count is rejected here. A round without buttons returns null.
            if (i >= _roundCollection.Count)
            {
                throw new ArgumentException("There are not avaiable round.");
            }

            return _roundCollection[i].GetSelectionInfo();
        }

        /// <summary>Called when [round send message].</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="message">The message.</param>
        private void OnRoundSendMessage(object sender, IGameMessage message)
        {
            // A final round, a share or end-game component, or a finish-game send ends the whole
            // game; no jump or selection event follows.
            if (message.IsEnded || message.SelectionArgs.SendType == SendType.FinishGame)
            {
                this.RaiseEvent(OnGameEnded, message);
                return;
            }

            // Rounds flagged Jump advance on user input straight to the next round in list order
            // instead of reporting the selection to the host.
            if (message.SelectionArgs.SendType == SendType.OnUserInput && ((IRound)sender).Jump)
            {
                GoToRound(new NextRoundMessage(CurrentRoundIndex + 1, message.RoundMessage));
                return;
            }
            
            this.RaiseEvent(OnUserSelection, message.SelectionArgs);
        }

        /// <summary>
        ///   <para>Called when [round fihished].</para>
        /// </summary>
        /// <param name="sender">
        ///   <para>The sender.</para>
        /// </param>
        /// <param name="gameMessage">
        ///   <para>The e.</para>
        /// </param>
        private void OnRoundFihished(object sender, IGameMessage gameMessage)
        {
            // The round is reported ready only when nothing else is queued; otherwise the next
            // queued message runs first.
            if (!ProceedQuery())
            {
                this.RaiseEvent(OnRoundReady, new RoundReadyEventArgs(CurrentRoundIndex, gameMessage.RoundMessage));
                // The round is started here only when the message still grants picks and it was
                // not already started, for example by an InitRound execute.
                if (!CurrentRound.IsStarted && gameMessage.RoundMessage.Picks > 0)
                {
                    CurrentRound.Start();
                }
            }
        }

        /// <summary>
        ///   <para>OnRoundEnded</para>
        /// </summary>
        /// <param name="sender">
        ///   <para>The sender.</para>
        /// </param>
        /// <param name="e">
        ///   <para>The e.</para>
        /// </param>
        private void OnRoundEnded(object sender, EventArgs e)
        {
            // Input is unblocked first; GoToRoundAsync keeps it blocked while a finish animation
            // plays, and this event marks that animation's end.
            LockGame(false);
            if (sender is IRound)
            {
                var round = (IRound)sender;
                round.OnEnded -= OnRoundEnded;
                round.Stop(true);
                // While another round sharing this scene file is held for delayed removal, the
                // scene is still in use, so nothing is cleared.
                if (_delayRemoveRounds.Any(r => r.SceneFile == round.SceneFile))
                {
                    return;
                }
                ClearRoundResources(round);
                var roundsForRemove = new List<IRound>();
                foreach (var delayRemoveRound in _delayRemoveRounds)
                {
                    // A non-jump popup keeps the most recently delayed round, which is the round
                    // under the popup; any other ending clears every delayed round.
                    if (round.Type != RoundType.Popup || round.Jump || _delayRemoveRounds.IndexOf(delayRemoveRound) != _delayRemoveRounds.Count - 1)
                    {
                        ClearRoundResources(delayRemoveRound as Round);
                        roundsForRemove.Add(delayRemoveRound);
                    }
                }
                // Removal happens in a second pass because the list cannot change while it is
                // being enumerated.
                foreach (var delayRemoveRound in roundsForRemove)
                {
                    _delayRemoveRounds.Remove(delayRemoveRound);
                }
            }
        }

        /// <summary>
        ///   <para>go to round asynchronous (for popup)</para>
        /// </summary>
        /// <param name="initMessage">
        ///   <para>The init message</para>
        /// </param>
        private async void GoToRoundAsync(INextRoundMessage initMessage)
        {
            try
            {
                // Input stays blocked through the load and, when a finish animation plays, until
                // OnRoundEnded unblocks it.
                LockGame(true);
                // The outgoing round is unsubscribed first, so its finish animation cannot raise
                // finished or send-message events into the engine.
                UnSubscribeRound(CurrentRound);
                // The scene load runs on the thread pool; the token only prevents a task that has
                // not started yet, so the check after the await catches a disposal during the
                // load.
                var nextRound = await Task.Run(() => LoadRoundCore(initMessage.Index, initMessage.RoundMessage), _token);
                _token.ThrowIfCancellationRequested();
                if (CurrentRound != null && initMessage.PlayFinishAnimation)
                {
                    CurrentRound.PlayFinishAnimation(initMessage.RoundMessage);
                }
                else
                {
                    LockGame(false);
                }
                CurrentRound = nextRound;
                // Messages queued for the old round are dropped before the new round starts.
                _queue.Clear();
                Start(initMessage);
                RaiseEvent(OnRoundLoaded, EventArgs.Empty);
            }
            catch (OperationCanceledException)
            {
            }
            catch
            {
                if (!_token.IsCancellationRequested)
                {
                    throw;
                }
            }

        }

        /// <summary>
        ///    Locks or unlock game.
        /// </summary>
        /// <param name="needToLock">if set to <c>true</c> [need to lock].</param>
        private void LockGame(bool needToLock)
        {
            _rootScene.SetBlockEvents(needToLock);
        }


        /// <summary>loads the round core.</summary>
        /// <param name="index">The index.</param>
        /// <param name="initMessage">The init message.</param>
        /// <param name="isDisplayNextRound">Is display next round.</param>
        /// <returns>
        ///   <para>Round core</para>
        /// </returns>
        private IRound LoadRoundCore(int index, IRoundMessage initMessage, bool isDisplayNextRound = true)
        {
            try
            {
                var round = _roundCollection[index];
                // A scene already attached to the root is reused without reloading; only the ended
                // handler is attached again.
                if (round.Scene != null && _rootScene.GetChildren().Contains(round.Scene))
                {
                    if (initMessage.IsRemoveFromDelayRounds)
                    {
                        RemoveFromDelayRounds(round);
                    }
                    round.OnEnded += OnRoundEnded;
                    return round;
                }
                // Rounds with the same scene file, ignoring case, reuse the current scene, and the
                // current round is held for delayed removal so its end does not detach the shared
                // scene.
                bool shareScene = IsShareRound(CurrentRound, round);
                var scene = shareScene && CurrentRound.Scene != null ? CurrentRound.Scene : _resourceManager.LoadScene(round.SceneFile, "root");
                if (shareScene)
                {
                    AddToDelayRounds(CurrentRound);
                }
                else if (round.Type != RoundType.Popup || round.Jump)
                {
                    RemoveFromDelayRounds(CurrentRound);
                }

		        // Inner rounds draw by reverse list position; for example, with 4 rounds, index 0
		        // gets 4 and index 3 gets 1. Other types draw one step below the footer.
		        scene.DrawOrder = (round.Type == RoundType.InnerRound) ? (_roundCollection.Count - index) : (_service.FooterDrawOrder - 1);
                round.Load(scene, initMessage);

                round.OnEnded += OnRoundEnded;
                if (round.Type == RoundType.Popup)
                {
                    // A jump popup opened with no current round also loads the next round
                    // recursively as the round under it.
                    if (CurrentRound == null && round.Jump)
                    {
                        CurrentRound = LoadRoundCore(index + 1, initMessage, isDisplayNextRound);
                    }
                    else
                    {
                        AddToDelayRounds(CurrentRound);
                    }
                    // The dim overlay is attached inside the popup scene, so it is removed with
                    // that scene.
                    DimScene(round.Scene, true, (float) round.DimPercent);
                }
                if (!_rootScene.GetChildren().Contains(round.Scene))
                {
                    // Popups are always added with their own visibility; other rounds follow
                    // isDisplayNextRound.
                    if (round.Type != RoundType.Popup && round.Scene.Visible != isDisplayNextRound)
                    {
                        round.Scene.Visible = isDisplayNextRound;
                    }
                    _rootScene.AddSceneAsChild(round.Scene);
                }
                return round;
            }
            catch (Exception)
            {
                // After disposal any load failure becomes OperationCanceledException, which
                // GoToRoundAsync swallows.
                _token.ThrowIfCancellationRequested();
                throw;
            }
           
        }

        /// <summary>Determines whether [is share round] [the specified round].</summary>
        /// <param name="currentRound">The current round.</param>
        /// <param name="round">The round.</param>
        /// <returns>
        ///   <c>true</c> if [is share round] [the specified round]; otherwise, <c>false</c>.</returns>
        private bool IsShareRound(IRound currentRound, IRound round)
        {
            if (currentRound == null)
            {
                return false;
            }
            return string.Compare(currentRound.SceneFile, round.SceneFile, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        ///   <para>Clear round recources</para>
        /// </summary>
        /// <param name="round">The last round.</param>
        private void ClearRoundResources(IRound round)
        {
            if (round != null)
            {
                // Only popups carry the dim overlay, so only they need it detached.
                if (round.Type == RoundType.Popup)
                {
                    DimScene(round.Scene, false, 0.5f);
                }
                if (round.Scene != null)
                {
                    _rootScene.RemoveSceneInUiThread(round.Scene);
                }
                // Only jump rounds release their scene resources here; other rounds keep them for
                // reuse.
                if (round.Jump)
                {
                    round.Unload();   
                }
            }
        }

        /// <summary>Subscribes the round.</summary>
        /// <param name="round">The round.</param>
        private void SubscribeRound(IRound round)
        {
            if (round != null)
            {
                UnSubscribeRound(round);
                round.OnFihished += OnRoundFihished;
                round.OnSendMessage += OnRoundSendMessage;
            }
        }

        /// <summary>unsubscribes the round.</summary>
        /// <param name="round">The round.</param>
        private void UnSubscribeRound(IRound round)
        {
            if (round != null)
            {
                round.OnFihished -= OnRoundFihished;
                round.OnSendMessage -= OnRoundSendMessage;
            }
        }

        /// <summary>
        ///   <para>Dispose</para>
        /// </summary>
        public void Dispose()
        {
            // Cancellation is requested before teardown, so loads still in flight end quietly
            // instead of throwing.
            _tokenSource.Cancel();
            ClearGameResources();
        }

        /// <summary>
        ///   <para>Clear Game Resources</para>
        /// </summary>
        private void ClearGameResources()
        {
            _tokenSource.Dispose();
            _tokenSource = null;
            _queue.Clear();
            // The shared executor instance is disposed for the whole process, not just for this
            // engine.
            Infrastructure.Executor.SharedExecutes.Instance.Dispose();
            foreach (var round in _roundCollection)
            {
                UnSubscribeRound(round);
                // Every round is undimmed, since any popup may still hold the overlay.
                DimScene(round.Scene, false, 0.5f);
                round.OnEnded -= OnRoundEnded;
                round.Stop(true);
                if (_rootScene.GetChildren().Contains(round.Scene))
                {
                    _rootScene.RemoveSceneInUiThread(round.Scene);
                }
                round.Dispose();
            }
            _roundCollection.Clear();
            _delayRemoveRounds.Clear();
            if (_dimmedScene != null)
            {
                _dimmedScene.Dispose();
                _dimmedScene = null;
            }
        }

        /// <summary>
        ///   <para>dim round to underlaying head</para>
        /// </summary>
        /// <param name="scene">
        ///   <para>round scene</para>
        /// </param>
        /// <param name="isDim">
        ///   <para>dim rount</para>
        /// </param>
        /// <param name="fade">
        ///   <para>fade</para>
        /// </param>
        private void DimScene(GameComponent scene, bool isDim, float fade = 0.5f)
        {
            if (scene == null || _dimmedScene == null)
            {
                return;
            }
            if (isDim)
            {
                _dimmedScene.Fade = fade;
                // Draw order -1 places the overlay behind the popup's own content.
                _dimmedScene.DrawOrder = -1;
                scene.AddSceneAsChild(_dimmedScene.SceneElement);
                return;
            }
            scene.RemoveSceneInUiThread(_dimmedScene.SceneElement);
        }

        /// <summary>Adds to delay rounds.</summary>
        /// <param name="round">The round.</param>
        private void AddToDelayRounds(IRound round)
        {
            // Rounds are deduplicated by scene file, so one entry stands for all rounds sharing
            // that scene.
            if (_delayRemoveRounds.All(r => r.SceneFile != round.SceneFile))
            {
                _delayRemoveRounds.Add(round);
            }
        }

        /// <summary>Removes from delay rounds.</summary>
        /// <param name="round">The round.</param>
        private void RemoveFromDelayRounds(IRound round)
        {
            if (round == null)
            {
                return;
            }
            // ToArray copies the matches so the list can be changed while they are removed.
            foreach (var r in _delayRemoveRounds.Where(r => r.SceneFile == round.SceneFile).ToArray())
            {
                _delayRemoveRounds.Remove(r);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is busy.
        /// </summary>
        /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
        public bool IsBusy => _queue.IsBusy;
    }
}
