/*
 * Holds the latest spin response and derives zone state from it. Zone 0 is the main engine, zones
 * above 0 are additional engines, and -1 stands for no response. The response is taken from Stop's
 * current response when InitGame is entered, and the state machine component replaces it after
 * each request.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118GameZoneManager : SlotComponent, IBigMegaWinLocker
    {
        private const int RegularActiveGameZone = -1;

        public SpinResponse Response { get; set; }

        public override void Initialize()
        {
            base.Initialize();

            GameStateMachine.InitGame.Entering += SetResponse;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.InitGame.Entering -= SetResponse;

            base.Unsubscribe();
        }

        private void SetResponse()
        {
            Response = GameStateMachine.Stop.CurrentResponse;
        }

        /// <summary>
        /// The next zone is asked of the response for the current active zone, so both properties
        /// read the same response.
        /// </summary>
        public int NextGameZone => Response?.GetNextGameZoneFeature(ActiveGameZone) ?? RegularActiveGameZone;

        /// <summary>
        /// First throws if the response lists no active zones.
        /// </summary>
        public int ActiveGameZone => Response?.ActiveGameZones.First() ?? RegularActiveGameZone;

        public bool IsAdditionalEngineActive => ActiveGameZone > 0;

        public bool IsMainEngineActive => !IsAdditionalEngineActive;

        /// <summary>
        /// True when the next spin uses a different zone, for example active 0 with next 2.
        /// </summary>
        public bool WillEngineBeSwitched => ActiveGameZone != NextGameZone;

        public bool IsMainEngineActiveForCurrentAndNextSpin =>
            ActiveGameZone == 0 && NextGameZone == 0;

        /// <summary>
        /// Equal to IsAdditionalEngineActive: leaving a zone above 0 returns play to the main
        /// engine.
        /// </summary>
        public bool WillMainEngineBeActivated => ActiveGameZone > 0;

        /// <summary>
        /// With no response both zones are -1, which is not main, so big and mega wins stay locked.
        /// </summary>
        public bool IsLockBigMegaWin => !IsMainEngineActiveForCurrentAndNextSpin;
    }
}
