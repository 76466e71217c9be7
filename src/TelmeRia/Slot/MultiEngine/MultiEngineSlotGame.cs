using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The scene of a machine with several reel engines: ReelsGameFactory makes it for a machine whose slot params are
    /// multi-engine ones and hands it a MultiEngineMachineEnvironment; its requests are the slot game's. The slot
    /// params make each engine's reels config into MultiReelConfigs; the machine's own reels config, which the reels'
    /// touch area spans, is the one of engine 0, as its icon model and lines renderer are.
    /// </summary>
    public class MultiEngineSlotGame : GraphicsSlotGame
    {
        public MultiEngineSlotGame(GraphicsSlotGameParams slotGameParams) : base(slotGameParams)
        {
        }

        protected override void SetSlotParamsParts(LoadContext context)
        {
            base.SetSlotParamsParts(context);
            _gameEnviroment.ReelConfig = ((MultiEngineSlotParams)context.SlotParams).MultiReelConfigs[0];
        }
    }
}
