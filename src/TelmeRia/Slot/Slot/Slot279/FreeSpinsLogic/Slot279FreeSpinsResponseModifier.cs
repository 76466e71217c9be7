/*
 * Rewrites a free-spins spin response so its wild icons are hidden on the reels and listed in a
 * DYNAMIC_ICON feature instead. When the ReplaceFreeSpinsWilds condition holds for the current and
 * previous responses, an earlier DYNAMIC_ICON feature is dropped and each wild cell is swapped for
 * a random regular icon. One new feature then records where the wilds were.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;
using Monosyne.Ext.Utils;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic;

public class Slot279FreeSpinsResponseModifier : IResponseModifier<SpinResponse>
{
    private readonly int _wildIconId;
    private readonly IList<int> _regularIcons;
    private readonly IResponseCondition<SpinResponse> _condition;

    public Slot279FreeSpinsResponseModifier(int wildIconId, IList<int> regularIcons, IConditionProvider conditionProvider)
    {
        _wildIconId = wildIconId;
        _regularIcons = regularIcons;
        _condition = conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("ReplaceFreeSpinsWilds");
    }

    public void Modify(SpinResponse current, SpinResponse previous)
    {
        if (!_condition.IsSatisfied(current, previous))
            return;

        // Only the first DYNAMIC_ICON feature is removed, and if no wilds follow, the response is
        // left with none.
        var dynamicIconFeature = current.Features.FirstOrDefault(i => i.TriggerType == "DYNAMIC_ICON");
        if (dynamicIconFeature != null)
            current.Features.Remove(dynamicIconFeature);

        // The wild cells are collected before any cell is overwritten, so the replacements do not
        // change which cells are visited.
        var icons = current.FindIcons(_wildIconId);
        if (icons.Count == 0)
            return;

        var dynamicIcons = new List<object>();
        foreach (var iconIndex in icons)
        {
            var dynamicIcon = new DynamicIcon { id = _wildIconId, position = current.ViewReels.GetIconPosition(iconIndex), value = _wildIconId };
            current.ViewReels[iconIndex.Reel][iconIndex.Line] = _regularIcons.RandomElement();
            dynamicIcons.Add(dynamicIcon);
        }

        current.Features.Add(new FeatureMessage
        {
            TriggerType = "DYNAMIC_ICON",
            Values = dynamicIcons,
        });
    }
}
