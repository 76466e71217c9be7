/*
 * Computes coin values for cash icons. At Initialize it reads each configured icon's first prize
 * from the start-game paytable, and GetValue scales that stored base by the bet manager's current
 * feature value. Initialize must run before GetValue, because the bet manager is fetched there.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Components;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot253.Respin;

internal class Slot253CoinsValuesProvider : SlotComponent, ICoinsValuesProvider
{
    private readonly IList<int> _coinsIconIds;
    private readonly IDictionary<int, double> _coinValues = new Dictionary<int, double>();
    private readonly IBetManagerProvider _betProvider;
    private readonly IStartGameResponseProvider _responseProvider;

    private GameFeatureManager _betManager;
    
    public Slot253CoinsValuesProvider(IBetManagerProvider betProvider, IStartGameResponseProvider responseProvider,
        ICashIconConfig cashConfig)
    {
        _betProvider = betProvider;
        _responseProvider = responseProvider;
        _coinsIconIds = cashConfig.CashIconIds;
    }

    public override void Initialize()
    {
        base.Initialize();
        
        InitCoinValues();
        _betManager = _betProvider.BetManager;
    }

    private void InitCoinValues()
    {
        var paytable = _responseProvider.Response.Paytable;
        foreach (var id in _coinsIconIds)
        {
            // Icons missing from the paytable, or with an empty prize list, keep a base of 0.
            var value = 0d;
            if (paytable.TryGetValue(id, out var payTableItem))
            {
                value = payTableItem.Prizes.FirstOrDefault();
            }
            // Dictionary.Add throws if the configured id list contains the same id twice.
            _coinValues.Add(id, value);
        }
    }

    /// <summary>
    /// Ids that were never configured use a base of 1, so they return the feature value itself. For
    /// example, a base of 5 with a feature value of 2 gives 10.
    /// </summary>
    public double GetValue(int iconId) 
        => (_coinValues.ContainsKey(iconId) ? _coinValues[iconId] : 1) * _betManager.FeatureValue;
}
