/*
 * Turns on respin anticipation lights at cells that are the only empty cell left in some jackpot's
 * reels. A sound plays when at least one light is on. Each jackpot's mask selects the reels to
 * scan. Cells are indexed line times reel count plus reel, and a cell counts as empty when that
 * index is not in StickyIndexes. Lights and sound nodes are looked up lazily on first use.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Linq;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    public class Slot253RespinLightsController : IRespinLightsController
    {
        private readonly Slot253Config _config;

        private readonly IResponseProvider<SpinResponse> _response;

        private readonly Lazy<IList<ControlNode>> _lights;

        private readonly Lazy<ISoundPlayerWrapper> _sound;

        /// <summary>
        /// Outer list is reels, inner list is lines of that reel.
        /// </summary>
        private List<List<int>> ViewReels => _response.Current.ViewReels;


        public Slot253RespinLightsController(ISlotSceneProvider sceneProvider, IResponseProvider<SpinResponse> response, Slot253Config config)
        {
            _response = response;
            _config = config;
            // Lights are indexed by cell index, the same numbering used for sticky indexes and
            // CoinsPositions.
            _lights = new Lazy<IList<ControlNode>>(() => sceneProvider.SlotScene.FindAllByPattern<ControlNode>("light_{0}"));

            _sound = new Lazy<ISoundPlayerWrapper>(() => sceneProvider.SoundScene.FindById<AbstractNode>("anticipation_respin").GetSound().ToSoundWrapper());
        }

        public void ShowLights()
        {
            // With no current response, lights and sound are left unchanged.
            if (_response.Current == null)
                return;

            var respinLightPositions = GetLightPositions();

            foreach (var possibleLightPositions in _config.CoinsPositions)
            {
                // Only lights listed in CoinsPositions are set. A returned position outside that
                // list is never lit here.
                _lights.Value[possibleLightPositions].PostStateMachineEvent(respinLightPositions.Contains(possibleLightPositions) ? "on" : "off");
            }

            if (respinLightPositions.Count > 0)
            {
                // Sound plays only when something lit; otherwise it is not stopped here.
                _sound.Value.Play();
            }
        }

        public void HideLights()
        {
            // Stopping first forces the lazy sound lookup even if it never played.
            _sound.Value.Stop();

            foreach (var light in _lights.Value)
            {
                light.PostStateMachineEvent("off");
            }
        }

    
        private IList<int> GetLightPositions()
        {
            // for every jackpot find empty position by reels 
            var positions = new List<int>();
            for (var jackpot = 0; jackpot < _config.JackpotsCount; ++jackpot)
            {
                var emptyPositions = GetEmptyPositions(jackpot).ToList();

                // Only a jackpot with exactly one empty cell contributes; zero or several empty
                // cells add nothing.
                if (emptyPositions.Count == 1)
                {
                    positions.Add(emptyPositions[0]);
                }
            }

            // Distinct because two jackpots can share the same last empty cell.
            return positions.Distinct().ToList();
        }

        private IEnumerable<int> GetEmptyPositions(int jackpotId)
        {
            for (var reel = 0; reel < ViewReels.Count; ++reel)
            {
                // Masks are indexed by jackpot number 0..JackpotsCount-1. ReelList needs an entry
                // for every reel.
                var jackpotMask = _config.JackpotMasks[jackpotId];
                if (!jackpotMask.ReelList[reel])
                    continue;

                for (var line = 0; line < ViewReels[reel].Count; ++line)
                {
                    var sticky = line * ViewReels.Count + reel;
                    if (!_response.Current.StickyIndexes.Contains(sticky))
                    {
                        yield return (line * ViewReels.Count) + reel;
                    }
                }
            }
        }
    }
}
