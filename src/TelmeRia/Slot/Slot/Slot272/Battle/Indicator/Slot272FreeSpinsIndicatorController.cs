/*
 * Writes the free-spins counter and the killed-monsters counter shown in the slot scene. Both text
 * nodes are looked up lazily by id on first use, so no method may run before the slot scene
 * exists. The Init methods read progress values from the spin response held in the start-game
 * response. UpdateFsCounter reads the current spin response, and UpdateBattleCounter writes a
 * count the caller supplies. Reset writes "0" to both counters.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Indicator
{
    internal class Slot272FreeSpinsIndicatorController
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly System.Lazy<AbstractTextRendererNode> _freeSpinsCounterText;
        private readonly System.Lazy<AbstractTextRendererNode> _battleCounterText;

        public Slot272FreeSpinsIndicatorController(ISlot272BattleConfig battleConfig,
                                                   ISlotSceneProvider slotSceneProvider,
                                                   IResponseProvider<SpinResponse> responseProvider,
                                                   IStartGameResponseProvider startGameResponseProvider)
        {
            _battleConfig = battleConfig;
            _slotSceneProvider = slotSceneProvider;
            _responseProvider = responseProvider;
            _startGameResponseProvider = startGameResponseProvider;

            // Each counter is a child node with id "counter" inside its own container, so the
            // container lookup decides which one is found. The Lazy caches the node after the
            // first access, so later changes to the scene are not picked up.
            _freeSpinsCounterText = new System.Lazy<AbstractTextRendererNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("fsCollectCounter").FindById<AbstractTextRendererNode>("counter"));
            _battleCounterText = new System.Lazy<AbstractTextRendererNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("fsBattleCounter").FindById<AbstractTextRendererNode>("counter"));
        }

        public void InitFsCounter()
        {
            // The start-game response is read here rather than the current spin response, so this
            // shows the value held when the game started.
            var count = _startGameResponseProvider.Response.SpinResponse.GetProgressValue(_battleConfig.TotalFreeSpinsProgressiveId);
            _freeSpinsCounterText.Value.TextRenderer.Text = count.ToCommaSeparatedString();
        }

        public void InitBattleCounter()
        {
            var count = _startGameResponseProvider.Response.SpinResponse.GetProgressValue(_battleConfig.KilledMonstersProgressiveId);
            _battleCounterText.Value.TextRenderer.Text = count.ToCommaSeparatedString();
        }

        public void UpdateFsCounter()
        {
            // The current spin response must already exist when this runs, since its progress
            // value replaces the displayed total.
            var count = _responseProvider.Current.GetProgressValue(_battleConfig.TotalFreeSpinsProgressiveId);
            _freeSpinsCounterText.Value.TextRenderer.Text = count.ToCommaSeparatedString();
        }

        public void UpdateBattleCounter(int count)
        {
            _battleCounterText.Value.TextRenderer.Text = count.ToCommaSeparatedString();
        }

        public void Reset()
        {
            // Both counters get a literal "0" rather than a formatted number, so both nodes are
            // resolved here even if neither counter was written before.
            _freeSpinsCounterText.Value.TextRenderer.Text = "0";
            _battleCounterText.Value.TextRenderer.Text = "0";
        }
    }
}
