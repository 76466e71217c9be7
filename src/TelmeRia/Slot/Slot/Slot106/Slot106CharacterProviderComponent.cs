/*
 * Keeps the reel parameters' current character and two-wild flag in step with the game. On load it
 * reads the last spin. During free spins the character comes from the free spin mode; otherwise it
 * is the first character icon on the view reels. After each spin request or game init it rescans
 * the view reels, and on entering free spins it uses the mode id.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Core.BaseGame.Fsm.Autofact;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot106
{
    class Slot106CharacterProviderComponent : EnvironmentComponent
    {
        private readonly List<int> _characters;
        private readonly Slot106ReelParams _parameters;
        /// <summary>
        /// Stored by Load and used by ProcessEnvironment, so Load has to run first.
        /// </summary>
        private LoadContext _loadContext;

        public Slot106CharacterProviderComponent(Slot106ReelParams parameters)
        {
            _parameters = parameters;
            _characters = parameters.Characters;
        }

        public override void Load(LoadContext context)
        {
            _loadContext = context;
        }

        public override void ProcessEnvironment()
        {
            var lastSpinResult = _loadContext.ResponseWrapper.GameResponse.lastSpinResult;

            // Only the free-spin path updates With2WildReels here; otherwise the flag keeps its
            // value.
            if (lastSpinResult.freeSpins > 0)
            {
                // The mode id is reduced modulo 5 before mapping. For example, mode 7 gives 2,
                // Sheriff. Mode 4, the two-wild mode, falls to the default and keeps the current
                // character while setting the flag.
                _parameters.Character = GetCharacter(lastSpinResult.freeSpinModeId % 5);
                _parameters.With2WildReels = lastSpinResult.freeSpinModeId == Slot106ReelParams.With2WildModeId;
            }
            else
            {
                _parameters.Character = GetCharacter(lastSpinResult.viewReels);
            }
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Request and init exits share one handler, so either way the character is taken from
            // the newest view reels.
            GameStateMachine.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
            GameStateMachine.InitGame.ParamedExited += MakeRequestOnParamedExited;
            GameStateMachine.FreeSpin.ParamedEntered += FreeSpinOnParamedEntered;
        }

        public override void Unsubscribe()
        {
            // Skips detaching when there is no state machine.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;
                GameStateMachine.InitGame.ParamedExited -= MakeRequestOnParamedExited;
                GameStateMachine.FreeSpin.ParamedEntered -= FreeSpinOnParamedEntered;
            }
        }

        private void MakeRequestOnParamedExited(Core.ReelNetAPI.SpinResponse current, Core.ReelNetAPI.SpinResponse previous)
        {
            _parameters.Character = GetCharacter(current.ViewReels);
            _parameters.With2WildReels = current.freeSpinModeId == Slot106ReelParams.With2WildModeId;
        }

        private void FreeSpinOnParamedEntered(Core.ReelNetAPI.SpinResponse current, Core.ReelNetAPI.SpinResponse previous)
        {
            _parameters.Character = GetCharacter(current.freeSpinModeId % 5);
            _parameters.With2WildReels = current.freeSpinModeId == Slot106ReelParams.With2WildModeId;
        }

        private int GetCharacter(List<List<int>> viewReels)
        {
            // Scans the reels in order and returns the first id found in Characters.
            foreach (var line in viewReels)
            {
                foreach (var iconOnLine in line)
                {
                    if (_characters.Contains(iconOnLine))
                    {
                        return iconOnLine;
                    }
                }
            }

            // If no character icon is visible, the previous character stays.
            return _parameters.Character;
        }

        private int GetCharacter(int freeSpinModeId)
        {
            switch (freeSpinModeId)
            {
                case 0: return Slot106ReelParams.Marian;
                case 1: return Slot106ReelParams.Robin;
                case 2: return Slot106ReelParams.Sheriff;
                case 3: return Slot106ReelParams.Tuck;
                default:
                    // Mode values outside 0 to 3 keep the current character.
                    return _parameters.Character;
            }
        }
    }
}
