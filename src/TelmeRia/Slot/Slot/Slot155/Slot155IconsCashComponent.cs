/*
 * Keeps the coin values printed on sticky rose icons and their digit counterparts in step with the
 * current bet. Initialize builds a Slot155IconsValueProvider from the pay table and registers the
 * icons of the engines passed to the constructor. The texts are rewritten when the game
 * initializes and before each request made outside a respin. The public methods pass straight
 * through to the provider, so other components can copy one icon's shown value onto another.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Core.CommonMath;
using TelmeRia.Core.GameScheme;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Minigame.Minigame;
using TelmeRia.Minigame.Minigame.MiniGameShow;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using static TelmeRia.Shared.Utils;
using ContentSystem.Bets;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Content;
using Monosyne.Core;
using Monosyne.SceneManager;
using Monosyne.SceneManager.HL;
using Monosyne.Scene.V2;
using Monosyne.Scene.Common;
using Monosyne.Utils;
using Monosyne.Tools;
using Monosyne.Utils.Tweeners;
using Monosyne.Input;
using ReelsEngine.Components;
using ReelsEngine.Icons;
using ReelsEngine.Interfaces;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Sound;
using ReelsEngine;
using Slots.Common.API.Model.Machine;
using Slots.Common.Tools.MathUtils;
using Slots.Common.Tools.Plugins;
using Slots.Common.Utils.Logging;
using Slots.Common.Utils.SafeStructures;
using Slots.Common.Utils.Sequences;
using Slots.Common;
using System.Linq;
using System;
using Monosyne.Utils.Utils;
using XLog;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155IconsCashComponent : SlotComponent
    {
        /// <summary>
        /// Engines whose icon models get registered. Passing no indexes registers nothing.
        /// </summary>
        private readonly int[] _staticEngineIndexes;
        private GameFeatureManager _betManager;
        private Slot155IconsValueProvider _iconsValueProvider;

        public Slot155IconsCashComponent(params int[] staticEngineIndexes)
        {
            _staticEngineIndexes = staticEngineIndexes;
        }

        public override void Initialize()
        {
            base.Initialize();

            _betManager = MachineEnvironment.BetManager;
            _iconsValueProvider = new Slot155IconsValueProvider(MachineEnvironment.ResponseWrapper.GameResponse.payTable);

            MultiEngineMachineEnvironment environment = (MultiEngineMachineEnvironment) MachineEnvironment;

            var engines = environment.MultiReelEngines.ReelEngines;
            for (var i = 0; i < engines.Count; i++)
            {
                // The provider ignores ids it already knows. When several engines are listed, only
                // the texts from the first matching engine's icon model are collected.
                if (_staticEngineIndexes.Contains(i))
                {
                    // This runs RoseStickyIconsIds.Length (22) times over AllStickyIconsIds, so
                    // ids 12 to 33 are registered and the jackpot ids 34 to 36 are not.
                    for (var j = 0; j < Slot155Helper.RoseStickyIconsIds.Length; j++)
                    {
                        _iconsValueProvider.RegisterIcon(environment.MultiIconModels[i],
                            Slot155Helper.AllStickyIconsIds[j]);
                    }

                    for (var j = 0; j < Slot155Helper.DigitStickyIcons.Length; j++)
                    {
                        _iconsValueProvider.RegisterTextIcon(environment.MultiIconModels[i],
                            Slot155Helper.DigitStickyIcons[j]);
                    }
                }
            }

            // Attached in Initialize rather than Subscribe. It is removed in Unsubscribe together
            // with the MakeRequest handler.
            GameStateMachine.InitGame.ParamedEntering += InitGameOnParamedEntered;
        }

        private void InitGameOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            _iconsValueProvider.UpdateTexts(_betManager.FeatureValue);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.Entering += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntered;
                GameStateMachine.MakeRequest.Entering -= OnMakeRequest;
            }

            base.Unsubscribe();
        }

        private void OnMakeRequest()
        {
            // Texts are left alone during respins, so values copied with UpdateIconTexts stay
            // shown until a request with no respins left.
            if (CurrentResponse.ReSpinCount == 0)
            {
                _iconsValueProvider.UpdateTexts(_betManager.FeatureValue);
            }
        }

        public void UpdateIconTexts(int iconIdToSet, int iconIdFrom)
        {
            _iconsValueProvider.UpdateIconTexts(iconIdToSet, iconIdFrom);
        }

        public void SetIconNextStepDefaultText(int iconId, int iconIdFrom)
        {
            _iconsValueProvider.SetIconNextStepDefaultText(iconId, iconIdFrom);
        }

        public string GetIconPrice(int iconId)
        {
            return _iconsValueProvider.GetIconPrice(iconId);
        }
    }
}
