using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Slots.Common.Machines;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// Base of a machine's scatter bonus game: when the reels enter their scatter state it starts the
    /// game (OnStartScatter), sends the player's pick to the server (DoScatterGameRequestAsync) and, once the
    /// game has ended, lets the reels go on (Resume). The game itself is the subclass's CreateScatterGame.
    /// </summary>
    public abstract class BaseScatterGameComponent : SlotComponent
    {
        protected readonly ScatterType _scatterType;
        protected AbstractScatterGame _scatterGame;
        protected IResourceFactory _resourceFactory;
        protected IGraphicsSlotParams _slotParams;
        protected BaseReelsGame _reelsGame;
        protected ContainerNode Scene;
        protected long _coinsScatterWin;
        private LoadContext.ScatterGameRequestAsync _doScatterRequestAsync;

        protected BaseScatterGameComponent(ScatterType scatterType)
        {
            _scatterType = scatterType;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _reelsGame = context.ReelsGame;
            _resourceFactory = context.ResourceFactory;
            _slotParams = context.SlotParams;
            Scene = context.Scene;
            _doScatterRequestAsync = context.DoScatterRequestAsync;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            SubscribeOnStartScatter();
        }

        public override void Unsubscribe()
        {
            UnsubscribeOnStartScatter();
            base.Unsubscribe();
        }

        /// <summary>
        /// The game starts with the reels' scatter state (BaseReelsGame.StartScatter).
        /// </summary>
        protected virtual void SubscribeOnStartScatter()
        {
            _reelsGame.StartScatter += OnStartScatter;
        }

        protected virtual void UnsubscribeOnStartScatter()
        {
            if (_reelsGame != null)
                _reelsGame.StartScatter -= OnStartScatter;
        }

        protected abstract void OnStartScatter(List<List<int>> viewReels);

        protected abstract void OnSelectionScatter(int selection);

        protected abstract AbstractScatterGame CreateScatterGame(ScatterType scatterType);

        protected ApiRequestHelper ApiRequestHelper => new ApiRequestHelper(MachineEnvironment);

        protected Slots.Common.IEventAggregator Sender => MachineEnvironment.EventAggregator;

        protected Task<ScatterResponse> DoScatterGameRequestAsync(int selection)
        {
            return _doScatterRequestAsync(selection);
        }

        /// <summary>
        /// Hook for a machine that shows the scatter win when the game ends; the awaiter holds whoever
        /// waits on it until the machine is done.
        /// </summary>
        protected virtual void OnEndScatterNotification(long coinsWin, Awaiter awaiter)
        {
        }

        /// <summary>
        /// Leaves the scatter state: the reels go on with the next process of the spin.
        /// </summary>
        protected virtual void Resume()
        {
            ReelsStates.GoTo(_reelsGame.GameLogic, ReelsStates.NextProcess);
        }
    }
}
