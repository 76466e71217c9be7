namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic
{
    using System.Collections.Generic;
    using System.Linq;
    using Configuration;
    using Shared.Slot.ReponseModifiers;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.ReelNetAPI;
    using Monosyne.Ext;

    internal class Slot278ReSpinsResponseModifier : IResponseModifier<SpinResponse>
    {
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly Slot278PrizeGridDataProvider _dataProvider;
        private readonly Slot278RespinConfig _config;
        private readonly int _reelsCount;
        private readonly int _lineCount;

        public Slot278ReSpinsResponseModifier(
            IResponseProvider<SpinResponse> response,
            Slot278PrizeGridDataProvider dataProvider,
            ISlot278Config config)
        {
            _response = response;
            _dataProvider = dataProvider;
            _config = config.RespinConfig;
            _reelsCount = config.RegularSlotSize.Width;
            _lineCount = config.RegularSlotSize.Height;
        }
        
        public void Modify(SpinResponse current, SpinResponse previous)
        {
            if (current.ReSpinCount > 0)
            {
                if (_response.Current?.ReSpinCount == 0)
                {
                    var list = new List<int>();
                    for (var reel = 0; reel < _reelsCount; reel++)
                    {
                        // The scan stops at the first reel without a respin icon, so only a run
                        // from reel 0 counts. For example, icons on reels 0, 1 and 3 yield
                        // positions from reels 0 and 1 only.
                        if (current.ViewReels[reel].Where(x => _config.RespinIds.Contains(x)).IsNullOrEmpty())
                        {
                            break;
                        }
                        for (var line = 0; line < _lineCount; line++)
                        {
                            var value = current.ViewReels[reel][line];
                            if (_config.RespinIds.Contains(value))
                            {
                                list.Add(current.ViewReels.GetPosition(reel, line));
                            }
                        }
                    }
                    // If reel 0 has no respin icon, the list stays empty and no line is added.
                    if (list.Count > 0)
                    {
                        var line = new Line
                        {
                            LineIndex = 0,
                            IconsIndexes = list
                        };
                        current.WinLines.Add(line);
                    }
                }
            }

            if (_response.Current != null && _response.Current.ReSpinCount == 0)
            {
                return;
            }

            var icons = current.GetDynamicIcons();
            var jackpotIcons = new List<PrizeGridItemData>();
            var respinIcons = new List<IconIndex>();
            current.ViewReels.For((reels, reel, line) =>
            {
                var id = reels[reel][line];
                if (_config.JackpotIcon.ContainsKey(id))
                {
                    var item = new PrizeGridItemData
                    {
                        Position = line * _config.RespinReelsCount + reel - _config.ReelOffset,
                        Jackpot = _config.JackpotIcon[id]
                    };
                    jackpotIcons.Add(item);
                }

                // Respin icons on reels left of ReelOffset are left out of the stored list, but
                // they are still recoloured below.
                if (_config.RespinIds.Contains(id) && reel >= _config.ReelOffset)
                {
                    respinIcons.Add(new IconIndex(reel, line, id, true));
                }

                var position = line * _reelsCount + reel;

                // A cell with no dynamic icon at that position falls back to id 0.
                var iconId = icons.FirstOrDefault(x => x.position == position)?.id ?? 0;
                var isGolden = _config.GoldenIconIds.Contains(iconId);
                if (_config.RespinIds.Contains(id))
                {
                   reels[reel][line] = isGolden ? _config.YellowSnowHouseId : _config.WhiteSnowHouseId;
                }
            });

            // Both lists reach the provider only on this path; the early return above leaves the
            // provider untouched.
            _dataProvider.StoreJackpotIcons(jackpotIcons);
            _dataProvider.StoreRespinIcons(respinIcons);
        }
    }
}
