/*
 * Builds the slot's spin/stop footer, wires it into the machine environment and scenes, and keeps
 * its bet, line and balance readouts in step with the bet manager and game session. Load must run
 * before Initialize, since Initialize writes into the footer that Load creates. CanSpin needs
 * both: it reads the footer's mode and the feature manager that only Initialize stores. The
 * optional auto-spin panel controller is created in Load, and Subscribe and Unsubscribe add and
 * remove it as a listener only when it exists.
 */
using System;
using TelmeRia.Slot.Components;
using Slots.Common.SlotUi.Footer.Landscape;
using Monosyne.Components;
using TelmeRia.PririTix;
using Monosyne.Content;
using Slots.Common;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.SlotUi.Footer;
using Slots.Common.SlotUi.Footer.Controls;
using Monosyne;
using TelmeRia.Core.ReelNetAPI;
using Cs.Logging;
using TelmeRia.Shared.Managers;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Slot.Footer.AutoSpin;
using Slots.Common.Utils;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne.Content.Models;
using Monosyne.Content.Specifications.Jsons;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Common.Events;
using Slots.Common.Network.ApiRequests;
using System.Threading;

namespace TelmeRia.Slot.Footer
{
    public class BaseFooterComponent : ListenerSlotComponent
    {
        public SpinStopFooter Footer => _footer;
        /// <summary>
        /// Re-evaluated on every read. The constructor points CanSpinFunc at TryMaxSpin, and
        /// subclasses can swap the delegate instead of overriding.
        /// </summary>
        public virtual bool CanSpin => CanSpinFunc.Invoke();
        protected Func<bool> CanSpinFunc; 

        protected SpinStopFooter _footer;
        protected IGameSession _gameSession;
        protected ResponseWrapper _responseWrapper;
        protected IHierarchicContentManager _contentManager;
        protected AutoSpinPanelController _autoSpinPanelPanelController;
        private GameFeatureManager _featureManager;    

        public BaseFooterComponent()
        {
            CanSpinFunc = () => TryMaxSpin();
        }

        public void SetFreeSpinsMode(bool enable)
        {
            _footer.SetFreeSpinMode(enable);
        }

        public override void Load(LoadContext context)
        {
            _gameSession = context.GameSession;
            _responseWrapper = context.ResponseWrapper;
            var footerScene = CreateFooterScene();

            _footer = CreateFooter(context, footerScene);
            _footer.SetFooterOptions(MachineEnvironment.SlotParams.FooterType, MachineEnvironment.SlotParams.IsSpinButtonNarrow);
            MachineEnvironment.Footer = _footer;
            MachineEnvironment.Tickable.AddChild(_footer.SlotFooter.SceneObject);

            // The auto-spin panel shares the footer scene and event aggregator. When auto spin is
            // off the controller stays null, which Subscribe and Unsubscribe check for.
            if (_responseWrapper.AutoSpinEnabled)
            {
                var view = new AutoSpinPanelView(footerScene, MachineEnvironment.EventAggregator);
                _autoSpinPanelPanelController = new AutoSpinPanelController(view);
            }

            _footer.SlotFooter.SceneObject.DrawOrder = 2;

            _footer.ToIdleSpin();
            // Adding to the game scene is sent to the game thread with Send, which waits until the
            // delegate has run. The disposed check covers the component being disposed before that
            // thread reaches it.
            context.Game.Platform.GameThreadEnvironment.SynchronizationContext.Send(_ =>
            {
                if (!_isDisposed)
                {
                    context.GameScene.AddChild(_footer.SlotFooter.SceneObject);
                }
            }, null);
         }

        protected virtual ISlotFooter CreateFooterScene()
        {
            return MachineEnvironment.UiFactory.CreateAndInitialize<FooterUiControl>();
        }

        public override void Subscribe()
        {
            if (_autoSpinPanelPanelController != null)
            {
                MachineEnvironment.EventAggregator.AddListener(_autoSpinPanelPanelController);
            }
            base.Subscribe();
        }

        public override void Unsubscribe()
        {
            if (_autoSpinPanelPanelController != null)
            {
                MachineEnvironment.EventAggregator.RemoveListener(_autoSpinPanelPanelController);
            }
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            // Replaces the session taken from the load context with the environment's session,
            // which then backs the balance display and the coin check in TryMaxSpin.
            _gameSession = MachineEnvironment.GameSession;
            var featureManager = MachineEnvironment.BetManager;
            _footer.ResetWin();
            _featureManager = featureManager;
            _footer.SetTotalBet(featureManager.TotalFeatureValue);
            _footer.SetBet(featureManager.FeatureValue);
            _footer.SetLinesCount(featureManager.LinesCount);
            _footer.SetBalance(_gameSession.CurrentCoins);
        }

        /// <summary>
        /// Blocks spins during free spins or re-spins, and when coins are below the total bet: 50
        /// coins against a total bet of 100 shows the out-of-money message and returns false.
        /// Otherwise the result is whatever showing the "show" message returns.
        /// </summary>
        protected virtual bool TryMaxSpin()
        {
            if (_footer.IsFreeSpins || _footer.IsReSpins)
            {
                return false;
            }
            if (_gameSession.CurrentCoins < _featureManager.TotalFeatureValue)
            {
                _footer.ShowInfoMessage("outOfMoney");
                return false;                
            }

            return _footer.ShowInfoMessage("show");
        }

        protected virtual SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
	        return PostConstructionFactory.Create(
		        () => new SpinStopFooter(context.ResponseWrapper.AutoSpinEnabled, context.EventAggregator),
		        footerScene);
        }

        /// <summary>
        /// Null-conditional calls let Unload run when Load never created the footer or no content
        /// manager was set.
        /// </summary>
        public override void Unload(LoadContext context)
        {
            _footer?.Unload();
            _contentManager?.Dispose();
            _contentManager = null;
        }

        public override void Dispose()
        {
            base.Dispose();
            _footer?.Dispose();
        }
    }
}
