using ZALVETIA.Common.UI.Model.Jackpot;
using ZALVETIA.Common.UI.UserInterface.Jackpot;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using Monosyne.Scene.V3;
using System;

namespace ZALVETIA.Common.UserInterface.Lobby.Items
{
    /// <summary>
    /// Jackpot settings initializer for lobby scene.
    /// </summary>
    public class JackpotInitializer : IJackpotInitializer
    {
        /// <summary>
        /// Scene node that holds jackpot scene
        /// </summary>
        private readonly ContainerNode _jackpotHolder;
        /// <summary>
        /// Jackpot control UiControl factory
        /// </summary>
        private readonly Func<IJackpotLobbyCounterControl> _controlFactory;
        /// <summary>
        /// Jackpot control UiControl
        /// </summary>
        private IJackpotLobbyCounterControl _control;

        /// <summary>
        /// Initializes a new instance of JackpotInitializer
        /// </summary>
        /// <param name="jackpotHolder">jackpot holder</param>
        /// <param name="controlFactory">Jackpot control factory</param>
        public JackpotInitializer(ContainerNode jackpotHolder, Func<IJackpotLobbyCounterControl> controlFactory)
        {
            _jackpotHolder  = jackpotHolder;
            _controlFactory = controlFactory;
        }

        /// <summary>
        /// Set jackpot pool prize value.
        /// </summary>
        /// <param name="poolName">Jackpot pool name</param>
        /// <param name="prize">Prize value to set</param>
        public void SetJackpotPool(JackpotPoolName poolName, double prize)
        {
            // Without a holder there is nowhere to attach the counter, so every update is dropped
            // and the factory is never called.
            if (_jackpotHolder == null)
            {
                return;
            }

            // The counter control is created lazily on the first pool update and reused
            // afterwards, so only one is ever added to the holder.
            if (_control == null)
            {
                _control = _controlFactory();
                // If the factory yields no control, this update is dropped and the factory is
                // tried again on the next call.
                if (_control == null)
                {
                    return;
                }

                _jackpotHolder.AddChild(_control.SceneNode);
            }
            // Pool names not listed here are ignored; the control is still created and attached.
            switch (poolName)
            {
                case JackpotPoolName.Minor:
                    _control.SetMinorPrizePool(prize);
                    break;
                case JackpotPoolName.Major:
                    _control.SetMajorPrizePool(prize);
                    break;
                case JackpotPoolName.Grand:
                    _control.SetGrandPrizePool(prize);
                    break;
                case JackpotPoolName.Super:
                    _control.SetSuperPrizePool(prize);
                    break;
                case JackpotPoolName.Ultimate:
                    _control.SetUltimatePrizePool(prize);
                    break;
            }
        }
    }
}
