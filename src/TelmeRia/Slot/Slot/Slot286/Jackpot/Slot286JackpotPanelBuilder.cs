/*
 * Creates one panel item for each jackpot in the data provider. It finds the scene node with id
 * "jackpot", then for each jackpot looks up a child container whose id is built from the jackpot's
 * numeric name value. It picks that jackpot's counting flag from the config, builds the item and
 * subscribes it before adding it to the returned list.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.Jackpot;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot286.Jackpot
{
    public class Slot286JackpotPanelBuilder : IJackpotPanelItemsBuilder<Slot286JackpotPanelItem>
    {
        private readonly ISlot286JackpotCounterProvider _counterProvider;
        private readonly IJackpotDataProvider _dataProvider;
        private readonly IFramePulse _framePulse;
        private readonly Slot286JackpotConfig _jackpotConfig;
        private readonly ContainerNode _slotScene;

        public Slot286JackpotPanelBuilder(ContainerNode slotScene, IJackpotDataProvider dataProvider, IFramePulse framePulse,
            ISlot286JackpotCounterProvider counterProvider, Slot286JackpotConfig jackpotConfig)
        {
            _slotScene = slotScene;
            _dataProvider = dataProvider;
            _framePulse = framePulse;
            _counterProvider = counterProvider;
            _jackpotConfig = jackpotConfig;
        }

        public IList<Slot286JackpotPanelItem> Build()
        {
            var panelItems = new List<Slot286JackpotPanelItem>(_dataProvider.Items.Count);
            
            var jackpotHolder = _slotScene.FindById<AbstractNode>("jackpot");

            foreach (var jp in _dataProvider.Items)
            {
                var name = (int)jp.Name;
                // The id uses the integer value of the NamedJackpot enum, not the index key from
                // JackpotIndexNames, so the scene ids must match the enum values.
                var view = jackpotHolder.FindById<ContainerNode>($"jackpot_{name}");
                // The JackpotCounting lookup throws KeyNotFoundException if a jackpot name has no
                // entry in that dictionary.
                var item = new Slot286JackpotPanelItem(jp,
                    view,
                    _framePulse,
                    _counterProvider,
                    _jackpotConfig.JackpotCounting[jp.Name],
                    _jackpotConfig.JackpotCountingDelta);
                item.Subscribe();
                panelItems.Add(item);
            }

            return panelItems;
        }
    }
}
