/*
 * Runs a pick-one scatter bonus. When a scatter starts, it dims the scene, builds a
 * PickIconScatterGame inside the node with id scatterHolder, and starts it. The player's selection
 * goes to the server through DoScatterGameRequestAsync, and the win for that index is taken from
 * the response before the results are shown. When the game reports its end, the component disposes
 * it, posts the win and finish events, restores the overlay and resumes the machine. The selection
 * and end handlers are attached in OnStartScatter and removed as they fire.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ScatterGame;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot48
{
    internal class PickIconScatterGameComponent : BaseScatterGameComponent
    {
        private GameComponent _scatterDark;
        private readonly IEventAggregator _eventAggregator;
        private readonly int _scatterIconsCount;
        private TaskCompletionSource<bool> _taskCompletionSource;
        private Monosyne.Scene.V3.ContainerNode _holder;

        public PickIconScatterGameComponent(IEventAggregator eventAggregator,
            ScatterType scatterType, int scatterIconsCount) : base(scatterType)
        {
            _eventAggregator = eventAggregator;
            _scatterIconsCount = scatterIconsCount;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The compound assignment keeps an overlay found by an earlier Initialize, while the
            // holder below is looked up again on every call.
            _scatterDark ??= Scene.FindById<GameComponent>("scatter_dark");
            _holder = MachineEnvironment.SlotScene.FindById<Monosyne.Scene.V3.ContainerNode>("scatterHolder");
        }

        public override void Unload(SlotCommon.LoadContext context)
        {
            // Unload can run before any scatter has started, so the game may be null. Unhooking
            // the end handler keeps a late end event from running after unload.
            if (_scatterGame != null)
            {
                _scatterGame.ScatterGameEnded -= OnScatterGameEnded;
                _scatterGame.Dispose();
            }
            base.Unload(context);
        }

        protected override void OnStartScatter(List<List<int>> viewReels)
        {
            _scatterDark?.PostStateMachineEvent("show");
            _scatterGame = CreateScatterGame(_scatterType);
            _scatterGame.Create(viewReels, _scatterType.IconId, _resourceFactory, _slotParams.ResourceConvention.ScatterSceneName);
            _scatterGame.OnSelectionScatter += OnSelectionScatter;
            _scatterGame.ScatterGameEnded += OnScatterGameEnded;
            _taskCompletionSource = new TaskCompletionSource<bool>();

            _holder.AddChild(_scatterGame.Scene);
            _eventAggregator.SendMessageAsync(new SlotEvents.ScatterIsStarted(_scatterType));
            _scatterGame.Start();
        }

        protected override async void OnSelectionScatter(int selection)
        {
            // Unhooking first means only the first pick triggers a server request, and later picks
            // in the same game are ignored.
            _scatterGame.OnSelectionScatter -= OnSelectionScatter;
            ScatterResponse result = await DoScatterGameRequestAsync(selection);
            // A null response ends the game at once, so the win reported is whatever
            // _coinsScatterWin already held.
            if (result == null)
            {
                OnScatterGameEnded();
                return;
            }
            // Indexes the response by the pick, so selection 2 reads PossibleWins[2]. The list
            // must have more entries than the selection value.
            _coinsScatterWin = result.PossibleWins[selection];

            _scatterGame.ShowResults(result, selection);

        }

        private void OnScatterGameEnded()
        {
            _scatterGame.ScatterGameEnded -= OnScatterGameEnded;

            OnEndScatterNotification(_coinsScatterWin, new Awaiter());

            _scatterGame.Dispose();
            // Completes the source created in OnStartScatter. TrySetResult does not throw if the
            // source is already completed.
            _taskCompletionSource?.TrySetResult(true);


            _eventAggregator.SendMessageAsync(new SlotEvents.Win(_coinsScatterWin, 0d));
            _eventAggregator.SendMessageAsync<SlotEvents.ScatterIsFinished>(null);

            _scatterDark?.PostStateMachineEvent("default");
            Resume();
        }

        protected override AbstractScatterGame CreateScatterGame(ScatterType scatterType)
        {
            return new PickIconScatterGame(_scatterIconsCount, MachineEnvironment);
        }
    }
}
