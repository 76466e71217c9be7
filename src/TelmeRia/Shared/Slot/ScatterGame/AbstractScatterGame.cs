/*
 * Runs a scatter bonus round on a loaded scene. Create loads the scene, builds a message queue
 * from an XML description and records every visible reel cell that holds the scatter symbol. Start
 * sends an "Init" message with those cells. ShowResults later sends the win message built from the
 * server response, under the name a subclass supplies. When the queue reports that a message
 * ended, ScatterGameEnded is raised. Create must run before Start, ShowResults or Dispose, because
 * they use the queue and the scene it sets.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    public abstract class AbstractScatterGame : IDisposable
    {
        protected MachineEnvironment _environment;

        public GameComponent Scene { get; set; }

        /// <summary>
        /// Column and row pairs of the scatter cells, in the order found: column by column, and top
        /// to bottom within each column. _columns and _rows hold the same indices as separate lists
        /// for the messages.
        /// </summary>
        public List<Tuple<int, int>> Positions { get; protected set; }
        protected readonly List<object> _columns = new List<object>();
        protected readonly List<object> _rows = new List<object>();

        /// <summary>
        /// Starting with an empty delegate means raising the event with no subscribers does not
        /// throw.
        /// </summary>
        public event Action ScatterGameEnded = delegate { };

        public event Action<int> OnSelectionScatter = delegate { };

        protected QueueExecuterMessager _queueExecuterMessager;
        protected const string SCATTER_RUN = "Win";

        protected AbstractScatterGame(MachineEnvironment environment)
        {
            _environment = environment;
        }

        public virtual void Create(IReadOnlyList<List<int>> viewReels, int scatterId, IResourceFactory resourceFactory, string nameScene)
        {
            Scene = Utils.Load(resourceFactory, nameScene);

            _queueExecuterMessager = new QueueExecuterMessager(resourceFactory, "slot/scatterExecutor.xml", Scene);
            _queueExecuterMessager.OnMessageEnded += OnOnMessageEnded;

            Positions = new List<Tuple<int, int>>();

            // Example: viewReels [[1,5],[5,2]] with scatterId 5 gives _columns [0,1], _rows [1,0]
            // and Positions (0,1),(1,0).
            for (int i = 0; i < viewReels.Count; i++)
            {
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    if (viewReels[i][j] == scatterId)
                    {
                        _columns.Add(i);
                        _rows.Add(j);
                        Positions.Add(new Tuple<int, int>(i, j));
                    }
                }
            }
        }

        protected void OnOnMessageEnded(object sender, EventArgs eventArgs)
        {
            ScatterGameEnded();
        }

        public virtual void Start()
        {
            RoundMessage roundMessage = new RoundMessage(MessageResult.Result);

            roundMessage.SetValue("columns", _columns);
            roundMessage.SetValue("rows", _rows);
            roundMessage.Name = "Init";

            _queueExecuterMessager.Proceed(roundMessage, false);
        }

        protected abstract string GetScatterRunName();

        public void ShowResults(ScatterResponse scatterResponse, int selection)
        {
            // A null response sends nothing, so this call never leads to ScatterGameEnded.
            if (scatterResponse != null)
            {
                RoundMessage message = CreateMessageResult(scatterResponse, selection);
                message.Name = GetScatterRunName();
                _queueExecuterMessager.Proceed(message, true);
            }
        }

        protected virtual RoundMessage CreateMessageResult(ScatterResponse scatterResponse, int selection)
        {
            RoundMessage message = new RoundMessage(MessageResult.Result);

            List<object> wins = new List<object>();

            // PossibleWins is read by scatter index, so the response needs at least as many
            // possible wins as there are scatter cells. Each "indexN" key carries the column of
            // the Nth scatter.
            for (int i = 0; i < _columns.Count; i++)
            {
                wins.Add(scatterResponse.PossibleWins[i]);
                message.SetValue("index" + i, _columns[i]);
            }

            message.SetValue("columns", _columns);
            message.AllValues = wins;

            return message;
        }

        /// <summary>
        /// Lets subclasses raise OnSelectionScatter, since an event can only be invoked inside its
        /// declaring class.
        /// </summary>
        protected void RaiseScatterSelected(int iconId)
        {
            OnSelectionScatter(iconId);
        }

        public virtual void Dispose()
        {
            if (_queueExecuterMessager != null)
            {
                // Unsubscribing before Destroy means later end notifications no longer reach
                // OnOnMessageEnded.
                _queueExecuterMessager.OnMessageEnded -= OnOnMessageEnded;
                _queueExecuterMessager.Destroy();
            }
            Scene.RemoveFromParentAndDispose();
        }
    }
}
