/*
 * Slot component that builds a Slot236InGameBonusProcessor for each bonus start. It hands the
 * processor the scene container with id "icons_holder", the machine's request facade and
 * cancellation token, and the free-spins and wilds counters it was built with.
 */
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Counters;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Slot.Slot.Slot236.Bonus
{
    internal class Slot236InGameProcessorFactory : SlotComponent, IInGameProcessorFactory<object, object>
    {
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IGameService _gameService;
        private readonly IEventAggregator _eventAggregator;
        private readonly SlotPopupController _controller;

        private readonly ICounter _freeSpinsCounter;
        private readonly ICounter _wildsCounter;
        private readonly ISlotSceneProvider _sceneProvider;

        public Slot236InGameProcessorFactory(
            SlotUiControlFactory uiControlFactory,
            IGameService gameService,
            IEventAggregator eventAggregator,
            ICounter freeSpinsCounter,
            ICounter wildsCounter, 
            ISlotSceneProvider sceneProvider)
        {
            _uiControlFactory = uiControlFactory;
            _gameService = gameService;
            _eventAggregator = eventAggregator;
            _freeSpinsCounter = freeSpinsCounter;
            _wildsCounter = wildsCounter;
            _sceneProvider = sceneProvider;
        }

        public IInGameBonusProcessor<object, object> Create(MinigameStartParams startParams)
        {
            // The container lookup and the MachineEnvironment values are read on every call, so
            // each processor gets the current scene and token.
            return new Slot236InGameBonusProcessor(MachineEnvironment.SlotRequestFacade, _gameService,
                _eventAggregator, startParams, _uiControlFactory, 
                _sceneProvider.SlotScene.FindById<ContainerNode>("icons_holder"), 
                MachineEnvironment.CancellationTokenSource.Token, _freeSpinsCounter, _wildsCounter);
        }
    }
}
