/*
 * Slot game whose spin request also carries the player's bet multiplier. It packs the multiplier
 * id and value from the bet manager into the request and sends it through the spin facade,
 * together with the game subtype, the cheat area and the game's cancellation token. Once the
 * request returns, the pending cheat is cleared, so a selected cheat is used by one spin only.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.Actions.Base;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameLogic.WinHistory;
using TelmeRia.Core.BaseGame.GameLogic;
using TelmeRia.Core.BaseGame.GameLogic.Props;
using TelmeRia.Core.Environment;
using TelmeRia.Core.Localizations.Roll;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Resolutions;
using TelmeRia.Core.ResourceConventions;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotCommon;
using static TelmeRia.Shared.Utils;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using MinigameEngine.Infrastructure.Translations;
using MinigameEngine.Infrastructure;
using Monosyne.Actions;
using Monosyne.Actions.Easing;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V2.Objects;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tools;
using ReelsEngine;
using Slots.Common;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Scene;
using Slots.Common.Scene.Buttons;
using Slots.Common.Scene.Dials;
using Slots.Common.SlotUi.Footer;
using Slots.Common.SlotUi.SlotWidgets;
using Slots.Common.Utils;
using TelmeRia.Core.Scene;
using Monosyne.Ext;
using TelmeRia.Core.BaseGame.GameLogic.ActionPlans;
using Monosyne.Utils;
using ReelsEngine.FX.Sprites;
using Monosyne.Content.Extractors;
using Monosyne.Actions.V3;
using Monosyne.Actions.Interval.Base;
using ReelsEngine.FX.Dynamic;
using Monosyne.Scene.V3.FX;
using Monosyne.Content;
using TelmeRia.Core.BaseGame.GameLogic.WinHistory.WinAnimation;
using ReelsEngine.FX;
using System.Runtime.CompilerServices;
using Monosyne.Events;
using Monosyne.Scene.V3.Assets;
using Monosyne.Scene.Common.UI.Widgets;
using Monosyne.Systems.Rendering;
using Monosyne.Graphics;
using TelmeRia.Core.Browsers;
using Monosyne.Systems.Rendering.ColorAction;
using TelmeRia.Core.BaseGame.GameLogic.Propositions;
using TelmeRia.Core.BaseGame.GameLogic.Propositions.Common;
using TelmeRia.Core.BaseGame.GameLogic.ActionPlans.Common;
using Monosyne.Scene.V3.Assets.V3;
using XLog;
using ReelsEngine.V2ToV3Migration;

// ReSharper disable InconsistentNaming

namespace TelmeRia.Slot.Slot.Slot49
{
    public class MultiplierSlotGame : GraphicsSlotGame
    {
        /// <inheritdoc />
        public MultiplierSlotGame(GraphicsSlotGameParams slotGameParams)
            : base(slotGameParams) {
        }

        #region Public Methods

        /// <summary>
        /// The multiplier id and value are read from BetManager when this method runs. Changes made
        /// after this point do not affect the request being sent.
        /// </summary>
        protected override async Task<SpinResponse> DoSpinRequestAsync() {
            var multiplierData = new MultiplierData {
                betMultiplierId = BetManager.BetMultiplierId,
                betMultiplierValue = BetManager.FeatureValue
            };

            // The cheat area is passed in before it is cleared, so the request sees whichever
            // cheat was selected. The awaited result is returned to the caller unchanged.
            var result = await SpinFacade.SpinAsync(BetManager, _gameInfo.gameSubTypeId, _gameEnviroment.CheatArea, multiplierData, CancellationTokenSource.Token);

            // The reset runs only after the await completes. If SpinAsync throws, LastCheat keeps
            // its value.
            _gameEnviroment.CheatArea.LastCheat = ApiRequest.Cheat.None;

            return result;
        }
        #endregion
    }
}
