/*
 * Gives the reel engines one shared symbol icon model rather than building a new one each time.
 * CreateIconModel first stores the environment as a multi-engine environment.
 * CreateCurrentIconModel then builds the model once, lazily, from the super symbols of the first
 * engine's slot parameters, and hands back that cached instance afterwards.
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
using ZALVETIA.Common.Core.Localization;
using ZALVETIA.Common.UI.Tools.Drawers;
using ZALVETIA.Common.UI.Tools;
using TelmeRia.Minigame.Minigame;
using TelmeRia.Minigame.Minigame.MiniGameShow;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.Scene;
using TelmeRia.Shared.Slot.Scene.Background;
using TelmeRia.Shared.Slot.Scene.Base;
using TelmeRia.Shared.Slot.Scene.Prefabs;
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
using Monosyne.Tools;
using Monosyne.Utils.Tweeners;
using Monosyne.Utils;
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
using XLog;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155IconModelComponent : IconModelComponentWithoutRecreation
    {
        /// <summary>
        /// Filled on the first CreateCurrentIconModel call and returned from then on.
        /// </summary>
        protected IIconModel _iconModel;
        protected MultiEngineMachineEnvironment _multiEnvironment;

        protected override IIconModel CreateIconModel()
        {
            // This is assigned ahead of the base call because CreateCurrentIconModel reads
            // _multiEnvironment. The as-cast leaves it null if the environment is of another type.
            _multiEnvironment = MachineEnvironment as MultiEngineMachineEnvironment;
            return base.CreateIconModel();
        }

        /// <summary>
        /// engineIndex is not read. Every call returns the same instance, which is built from
        /// Params[0].SuperSymbols and from the resource convention's animation name only.
        /// </summary>
        protected override IIconModel CreateCurrentIconModel(int engineIndex)
        {
            if (_iconModel == null)
            {
                _iconModel = new SymbolIconModel(_icons, _scene, _nameConvention,
                    _multiEnvironment.MultiSlotParams.Params[0].SuperSymbols, new[] { _resourceConvention.AnimationName });
            }

            return _iconModel;
        }
    }
}
