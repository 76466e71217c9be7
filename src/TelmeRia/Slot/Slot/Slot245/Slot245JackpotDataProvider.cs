/*
 * Builds jackpot item data providers from the jackpot feature of the start-game response.
 * Initialize copies the jackpot list and prize multipliers before calling the base initialization.
 * GetItems then creates one item per jackpot, named through the jackpot mapping config. Each item
 * gets a FeatureMessageJackpotDataProvider tied to its own jackpot message. The multipliers are
 * exposed read-only to other components.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using System.Collections.Generic;
  using System.Linq;
  using TelmeRia.Shared.Slot.Components.Jackpot;
  using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
  using Slots.Common;
  using Slots.Common.API.Model.Machine.Jackpot;
  using TelmeRia.Core.ReelNetAPI;

  public class Slot245JackpotDataProvider : JackpotDataProviderComponent, ISlot245JackpotMultiplierDataProvider
  {
    private readonly IEventAggregator _eventAggregator;
    private readonly IJackpotMappingConfig _config;
    private IList<JackpotItemMessage> _jackpots;

    public Slot245JackpotDataProvider(
      IEventAggregator eventAggregator,
      IJackpotMappingConfig config)
    {
      this._eventAggregator = eventAggregator;
      this._config = config;
    }

    public override void Initialize()
    {
      var jackpotMessage = base.StartGameResponse.GetJackpotFeature();
      // Must be set before GetItems or CreateItemDataProvider run, because both read _jackpots.
      this._jackpots = jackpotMessage.Jackpots;
      // ToList copies the multipliers into this provider's own list.
      this._jackpotPrizeMultipliers = jackpotMessage.Multipliers.ToList();
      base.Initialize();
    }

    protected override IEnumerable<IJackpotItemDataProvider> GetItems()
    {
      // Lazy iterator: items are created only when the result is enumerated, once per jackpot
      // message, in server order.
      foreach (var item in (IEnumerable<JackpotItemMessage>)this._jackpots)
      {
        // Lookup by Id in JackpotIndexNames, so an Id outside its keys fails here.
        IJackpotItem jackpotItem = this.CreateItem(item.Id, this._config.JackpotIndexNames[item.Id]);
        yield return this.CreateItemDataProvider(jackpotItem);
      }
    }

    protected override IJackpotItemDataProvider CreateItemDataProvider(
      IJackpotItem item)
    {
      // Pairs the item with the first jackpot message whose Id equals the item's Id.
      return new FeatureMessageJackpotDataProvider(item, this._eventAggregator, MachineEnvironment.BetManager, this._jackpots.First<JackpotItemMessage>(i => i.Id == item.Id));
    }

    /// <summary>
    /// Exposes the list as read-only. It is empty until Initialize runs.
    /// </summary>
    public IReadOnlyList<Slots.Common.API.Model.Machine.MultiplierItem> JackpotPrizeMultipliers => this._jackpotPrizeMultipliers;

    private List<Slots.Common.API.Model.Machine.MultiplierItem> _jackpotPrizeMultipliers = new List<Slots.Common.API.Model.Machine.MultiplierItem>();
  }
}
