/*
 * Handles pearl overlays on the rotation reel engines during respins. LoadStickyObject picks a
 * white or black pearl per icon id, prices it from the pay table times the bet feature value, and
 * adds it to a holder node. StickIcons runs on reel stops of the first rotation engine, when the
 * stop-respins request finishes, on an immediate stop while respins remain, and on leaving init
 * game with respins pending. UnStickIcons disposes every overlay and makes all reel entities
 * visible again. GetStateMachineInternal must set _stateMachine before Subscribe attaches the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.SlotCommon.Slot189;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Extensions;
using Slots.Common.Machines;
using Slots.Common.Utils;


namespace TelmeRia.Slot.Slot.Slot189
{
    internal partial class Slot189StickyIconComponent : MultiEngineStickyIconComponent
    {
        private readonly Slot189Config _slotConfig;
        /// <summary>
        /// Holds one node per non-static engine, in engine order, so indexes shift past static
        /// engines.
        /// </summary>
        private readonly List<AbstractNode> _stickyHolders = new List<AbstractNode>();
        private readonly List<IconIndex> _stickedIcons = new List<IconIndex>();
        /// <summary>
        /// Outer entries match rotation engines and are filtered by disabled line index in
        /// ShowWinAnimation; each holds five slots, where null means nothing is stuck.
        /// </summary>
        private List<List<AbstractNode>> _stickyObjects;
        private const string WhitePearlFileName = "slot/whitePearl.object";
        private const string BlackPearlFileName = "slot/blackPearl.object";
        private const string PriceTextName = "coin_txt";
        /// <summary>
        /// Assigned in GetStateMachineInternal; Unsubscribe null-checks it in case that never ran.
        /// </summary>
        private IRespinsStateMachine<SpinResponse> _stateMachine;
        private IResourceFactory _resourceFactory;
        private readonly OverlayIconsAnimationComparer _overlayIconsAnimationComparer = new OverlayIconsAnimationComparer();

        public Slot189StickyIconComponent(Slot189Config slotConfig, params int[] staticEngineIndexes) : base(staticEngineIndexes)
        {
            _slotConfig = slotConfig;
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // Caches the respins state machine as well as returning it, so Subscribe and the
            // handlers can reach its states.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Initialize()
        {
            base.Initialize();

            var engines = MultiEnviroment.MultiReelEngines.ReelEngines;
            for (int i = 0; i < engines.Count; i++)
            {
                if (!_staticEngineIndexes.Contains(i))
                {
                    var nodeId = MultiEnviroment.MultiSlotParams.Params[i].ResourceConvention.AnimIconHolderName;
                    // The holder name is a format pattern filled with the engine index, so engine
                    // 3 fills it with 3.
                    var node = MachineEnvironment.SlotScene.BfSearch<AbstractNode>(string.Format(nodeId, i));
                    _stickyHolders.Add(node);
                }
            }

            var reelsCount = RotationReelEngines.Count;
            _stickyObjects = Enumerable
                .Range(0, reelsCount)
                .Select(x => new List<AbstractNode>(Enumerable.Range(0, 5).Select(y => default(AbstractNode))))
                .ToList();

            // Only the first rotation engine's reel stops drive sticking; Unsubscribe removes the
            // same handler.
            RotationReelEngines.First().ReelStoped += OnRespinReelStopped;
            _resourceFactory = MachineEnvironment.ResourceFactory;
        }

        private AbstractNode LoadStickyObject(int iconId, ReelEngine engine, int reelIndex, int lineIndex)
        {
            var fileName = Slot189Helper.IsWhitePearlIcon(_slotConfig.Respins, iconId) ? WhitePearlFileName : BlackPearlFileName;
            var node = _resourceFactory.Load<AbstractNode>(fileName);
            SetIconPrice(node, iconId);
            // Only the reel offset is applied here; the row stays 0, so the line is set by which
            // holder receives the node.
            node.TransformModel.Position = GetPositionInReels(engine, reelIndex, 0);
            _stickyHolders[lineIndex].AddChild(node);

            return node;
        }

        private void SetIconPrice(AbstractNode icon, int iconId)
        {
            var payTable = MachineEnvironment.ResponseWrapper.GameResponse.payTable;
            var multiplier = MachineEnvironment.BetManager.FeatureValue;
            // For example, an icon price of 5 with a feature value of 2 gives 10, which is written
            // to every coin_txt node in the object.
            var price = DenominationHelper.GetIconPrice(payTable, iconId) * multiplier;
            icon.FindAllById<BitmapTextNode>(PriceTextName).ForEach(x => x.TextRenderer.Text = Slots.Common.Utils.TypeExtensions.ToShortenedString(price, 3, 2));
        }

        private void OnRespinReelStopped(int reelIndex)
        {
            StickIcons(reelIndex);
        }

        private void OnMakeRequestToStopRespinsFinished()
        {
            // Passes -1 instead of a reel index, as the other non-reel triggers do.
            StickIcons(-1);
        }

        private void OnImmediatelyStopToStopTriggered(Monosyne.Events.Event obj)
        {
            // Sticks only if the current result still has respins left.
            if (SpinResult.reSpinCount > 0)
            {
                StickIcons(-1);
            }
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.InitGame.Exited += InitGameOnExited;
            _stateMachine.MakeRequestToStopRespins.Finished += OnMakeRequestToStopRespinsFinished;
            _stateMachine.ImmediatelyStopToStop.Triggered += OnImmediatelyStopToStopTriggered;
        }

        public override void Unsubscribe()
        {
            if (_stateMachine != null)
            {
                _stateMachine.InitGame.Exited -= InitGameOnExited;
                _stateMachine.MakeRequestToStopRespins.Finished -= OnMakeRequestToStopRespinsFinished;
                _stateMachine.ImmediatelyStopToStop.Triggered -= OnImmediatelyStopToStopTriggered;
            }

            RotationReelEngines.First().ReelStoped -= OnRespinReelStopped;
            base.Unsubscribe();
        }

        private void InitGameOnExited()
        {
            // A restored game with no respins has nothing to stick.
            if (_stateMachine.InitGame.CurrentResponse.ReSpinCount == 0)
            {
                return;
            }

            StickIcons(-1);
        }

        private void HideEntities(List<IconIndex> icons)
        {
            foreach (var icon in icons)
            {
                var lineIndex = RotationReelEngines.Count - icon.Line - 1;
                var engine = RotationReelEngines.ElementAt(lineIndex);
                // Only the force-stopped entity at row 0 is looked up; a null result is skipped.
                var entity = engine.GetForceStopedEntity(icon.Reel, 0);
                if (entity != null)
                {
                    engine.SetVisible(entity, false);
                }
            }
        }

        private void ShowAllEntities()
        {
            foreach (var engine in RotationReelEngines)
            {
                foreach (var entity in engine.EntitiesEngine.GetAllEntities().Array)
                {
                    engine.SetVisible(entity, true);
                }
            }
        }

        public void ShowWinAnimation(int zoneId)
        {
            // Rows whose index is among the zone's disabled lines get no win event; empty slots
            // are skipped by the null check.
            var disabledLines = Slot189Helper.GetDisabledLinesByZone(zoneId);
            _stickyObjects
                .Where((value, index) => !disabledLines.Contains(index))
                .ToList()
                .ForEach(x => x.ForEach(y => y?.PostStateMachineEvent("win")));
        }

        protected Vector2D GetPositionInReels(ReelEngine engine, int reelIndex, int lineIndex)
        {
            return new Vector2D(engine.ReelConfig.SymbolSize.X * reelIndex, engine.ReelConfig.SymbolSize.Y * lineIndex);
        }

        public void UnStickIcons()
        {
            for (var i = 0; i < _stickyObjects.Count; i++)
            {
                for (var j = 0; j < _stickyObjects[i].Count; j++)
                {
                    var icon = _stickyObjects[i][j];
                    if (icon != null)
                    {
                        icon.RemoveFromParentAndDispose();
                    }

                    // Each slot is reset to null, keeping the list shape for the next respins.
                    _stickyObjects[i][j] = null;
                }
            }

            _stickedIcons.Clear();
            // Restores every entity, including those hidden by HideEntities.
            ShowAllEntities();
        }

        public override void Unload(SlotCommon.LoadContext context)
        {
            // Overlays are disposed before the base unload runs.
            UnStickIcons();
            base.Unload(context);
        }
    }
}
