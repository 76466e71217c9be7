/*
 * Keeps the payout texts of the feature info panel in line with the current bet. At construction
 * it prepares one lazy text-node lookup per icon count, from MinIconCountForWin to
 * MaxIconCountForWin. UpdateDynamicPayout multiplies the current bet by the paytable prize of
 * Frank's icon for each count and writes the shortened value into that count's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Frank
{
    public class Slot276FrankDynamicPayoutController
    {
        private readonly ISlot276FrankConfig _frankConfig;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;

        private readonly Dictionary<int, Lazy<AbstractTextRendererNode>> _payoutViews
            = new Dictionary<int, Lazy<AbstractTextRendererNode>>();

        public Slot276FrankDynamicPayoutController(
            ISlot276FrankConfig frankConfig,
            ISlotSceneProvider sceneProvider,
            IResponseProvider<SpinResponse> responseProvider,
            IStartGameResponseProvider startGameResponseProvider
        )
        {
            _frankConfig = frankConfig;
            _sceneProvider = sceneProvider;
            _responseProvider = responseProvider;
            _startGameResponseProvider = startGameResponseProvider;
            Initialize();
        }

        private void Initialize()
        {
            // The container and each text node are resolved on first Value access, so Initialize
            // can run in the constructor without searching the scene.
            Lazy<ControlNode> container = new Lazy<ControlNode>(
                () => _sceneProvider.SlotScene.FindById<ControlNode>("feature_info")
            );

            for (int i = _frankConfig.MinIconCountForWin; i <= _frankConfig.MaxIconCountForWin; i++)
            {
                // viewId is a per-iteration local, so each lambda keeps its own id. Capturing the
                // loop variable directly would make every lambda see its final value.
                var viewId = $"payout_{i}";
                _payoutViews[i] = new Lazy<AbstractTextRendererNode>(
                    () => container.Value.FindById<AbstractTextRendererNode>(viewId)
                );
            }
        }

        public void UpdateDynamicPayout()
        {
            long bet = _responseProvider.Current.Bet.Value;
            IList<int> prizes = _startGameResponseProvider.Response.Paytable[_frankConfig.FrankIconId].Prizes;
            foreach (var i in Enumerable.Range(_frankConfig.MinIconCountForWin,
                         _frankConfig.MaxIconCountForWin - _frankConfig.MinIconCountForWin + 1))
            {
                // Prizes are indexed by count minus one. With a bet of 100, count 3 reads
                // prizes[2]; if that prize is 5, the text shows 500 in shortened form.
                _payoutViews[i].Value.TextRenderer.Text = (bet * prizes[i - 1]).ToShortenedString();
            }
        }
    }
}
