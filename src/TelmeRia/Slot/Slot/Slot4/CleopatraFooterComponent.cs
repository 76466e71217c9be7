/*
 * Connects the scene's line buttons to the betting flow. It creates the footer that draws the
 * buttons, finds the buttons by indexed IDs in the game scene, and keeps their look in step with
 * the selected and available line counts. The selected count follows LinesChanged messages, and
 * the available count is re-read from the bet manager after each user-level change. A tap on a
 * button asks for that many lines. Load must run before Initialize, which uses the footer and
 * environment captured in Load, and Unload detaches the level handler.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Components;
using Slots.Common;
using Slots.Common.Utils;
using Slots.Common.Network.ApiRequests;
using Slots.Common.API.Model.Machine;
using Newtonsoft.Json.Linq;
using Slots.Common.SlotUi.Footer;
using MinigameEngine.Infrastructure;
using System;
using System.Security.Authentication.ExtendedProtection;

namespace TelmeRia.Slot.Slot.Slot4
{
    public class CleopatraFooterComponent : FooterWithGameStateMachine
    {
        private readonly List<WidgetNode> _lineButtons = new List<WidgetNode>();
        private int _lastLinesCount;
        /// <summary>
        /// Lines the player may choose right now; buttons past this count show as locked.
        /// </summary>
        private int _avalableLinesCount;
        private int _maxLinesCount;
        private IGameSession _session;
        private GameFeatureManager _featureManager;
        private GameEnvironment _environment;
        
        private CleopatraFooter _cleopatraFooter;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _environment = context.GameEnvironment;
            // This is null if the base footer is not a CleopatraFooter. CreateFooter below is what
            // makes it one.
            _cleopatraFooter = _footer as CleopatraFooter;
        }

        public override void Initialize()
        {
            base.Initialize();
            _avalableLinesCount = MachineEnvironment.BetManager.MaxLinesCount;
            _lastLinesCount = MachineEnvironment.BetManager.LinesCount;
            // Upper bound for button discovery. It comes from the line model, not from the bet
            // manager.
            _maxLinesCount = _environment.LineModel.LineCount;
            InitLineButtons();
            SubscribeForUserLevelChanges();
        }

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            return PostConstructionFactory.Create<CleopatraFooter, ISlotFooter>(
                () => new CleopatraFooter(context.ResponseWrapper.AutoSpinEnabled,
                MachineEnvironment.EventAggregator), footerScene);
        }

        private void InitLineButtons()
        {
            string id = "line_btn_";
            // Tries the IDs line_btn_0 through line_btn_{_maxLinesCount} inclusive and skips any
            // that are missing. Button positions therefore follow discovery order, not the number
            // in the ID.
            for (int i = 0; i <= _maxLinesCount; i++)
            {
                string buttonId = id + (i).ToString();

                var lineButton = MachineEnvironment.GameScene.FindById<AbstractButtonNode>(buttonId);

                if (lineButton != null)
                {
                    _cleopatraFooter.RegisterLineButton(lineButton);
                    _lineButtons.Add(lineButton);
                    // Only the touch-up phase of a touch reaches the handler.
                    lineButton.TouchEvent += (o, e) => e.FilterEvent<UpEvent>(() =>
                    {
                        LineBtnOnTouchUp(o, e);
                    });
                }
            }

            _cleopatraFooter.UpdateLineButtons(_lastLinesCount, _avalableLinesCount);
        }

        public override void Handle(LinesChanged message)
        {
            base.Handle(message);

            // The incoming count is cast to int before the buttons are redrawn with it.
            _lastLinesCount = (int) message.Count;
            
            _cleopatraFooter.UpdateLineButtons(_lastLinesCount, _avalableLinesCount);
        }

        private void SubscribeForUserLevelChanges()
        {
            _featureManager = MachineEnvironment.BetManager;
            _session = MachineEnvironment.GameSession;
            _session.LevelChanged += GameSessionOnLevelChanged;
        }

        private void GameSessionOnLevelChanged(int level)
        {
            _avalableLinesCount = _featureManager.MaxLinesCount;
            _cleopatraFooter.UpdateLineButtons(_lastLinesCount, _avalableLinesCount);
        }

        private void LineBtnOnTouchUp(WidgetNode btn, AbstractTouchEvent e)
        {
            // The line count is the button's position among the found buttons plus one, so
            // pressing the third found button sends LinesSetPressed(3). A button not in the list
            // gives 0.
            var count = _lineButtons.IndexOf((ButtonNode)btn) + 1;

            MachineEnvironment.EventAggregator.SendMessageAsync(new LinesSetPressed(count));
        }

        /// <summary>
        /// Setting the session to null after unsubscribing means a second Unload does not try to
        /// detach the handler again.
        /// </summary>
        public override void Unload(LoadContext context)
        {
            if (_session != null)
            {
                _session.LevelChanged -= GameSessionOnLevelChanged;
            }

            _session = null;
            _featureManager = null;

            base.Unload(context);
        }
    }
}
