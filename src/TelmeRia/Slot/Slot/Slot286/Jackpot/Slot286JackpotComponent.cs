/*
 * Builds the jackpot panel when initialized and, on each run, asks the jackpot data provider to
 * refresh when the spin response satisfies the condition registered under "JackpotUpdate".
 * Initialize creates a Slot286JackpotPanelBuilder from the slot scene, data provider, frame pulse,
 * counter provider and config, then adds every built item to the shared panel. Run reads the
 * latest spin response. Before any spin has arrived, it falls back to the spin response inside the
 * start-game response.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot286.Jackpot
{
    public class Slot286JackpotComponent : SlotComponent, IRunnerComponent
    {
        private readonly ISlot286JackpotCounterProvider _counterProvider;
        private readonly IJackpotDataProvider _dataProvider;
        private readonly IFramePulse _framePulse;
        private readonly Slot286JackpotConfig _jackpotConfig;
        private readonly TelmeRia.Core.Conditions.ICondition<SpinResponse, int> _jackpotUpdateCondition;
        private readonly IJackpotPanel<Slot286JackpotPanelItem> _panel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IStartGameResponseProvider _startProvider;


        public Slot286JackpotComponent(IResponseProvider<SpinResponse> responseProvider,
            IStartGameResponseProvider startProvider,
            ISlotSceneProvider slotSceneProvider,
            IFramePulse framePulse,
            IJackpotDataProvider dataProvider,
            IJackpotPanel<Slot286JackpotPanelItem> panel,
            TelmeRia.Core.Conditions.IConditionProvider conditionProvider,
            Slot286JackpotConfig jackpotConfig,
            ISlot286JackpotCounterProvider counterProvider)
        {
            _responseProvider = responseProvider;
            _startProvider = startProvider;
            _slotSceneProvider = slotSceneProvider;
            _framePulse = framePulse;
            _dataProvider = dataProvider;
            _panel = panel;
            _jackpotConfig = jackpotConfig;
            _counterProvider = counterProvider;
            // The condition is looked up by name once here and then reused on every Run call.
            _jackpotUpdateCondition = conditionProvider
                .GetCondition<TelmeRia.Core.Conditions.ICondition<SpinResponse, int>>("JackpotUpdate");
        }

        /// <summary>
        /// Uses the current spin response when there is one, otherwise the spin response carried by
        /// the start-game response, so Run has something to test right after the game starts.
        /// </summary>
        private SpinResponse LastResponse => _responseProvider.Current ?? _startProvider.Response.SpinResponse;


        public override void Initialize()
        {
            base.Initialize();
            
            var itemsBuilder = new Slot286JackpotPanelBuilder(_slotSceneProvider.SlotScene, _dataProvider, _framePulse, _counterProvider, _jackpotConfig);
            var items = itemsBuilder.Build();
            foreach (var item in items)
            {
                _panel.AddItem(item);
            }
        }

        public void Run(Awaiter<bool> awaiter)
        {
            var response = LastResponse;
            // Update is called only when the condition holds with an argument of 0; otherwise Run
            // leaves the jackpot data untouched and does not use the awaiter.
            if (_jackpotUpdateCondition.IsSatisfied(response, 0))
            {
                _dataProvider.Update();
            }
        }
    }
}
