/*
 * Highlights the "lucky_reel" scene node while reels stop. When reel 2 stops, reels 1 and 2 both
 * show the scatter-wild icon and the game is not on free spins, it posts "show". It posts
 * "default" when reel 3 stops or when the slots stop. Handlers are attached to the reel engine in
 * Initialize and read the current spin response at the moment each event fires.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelAnticipationComponent : SlotComponent
    {
        private const int StartReelId = 1;
        private const int LuckyReelId = 2;
        private const int FinishReelId = 3;
        
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IReelEngine _engine;
        private readonly int _iconId;

        private ControlNode _reel;

        /// <summary>
        /// True only when the response has free spins and its FreeSpins is not marked IsBegin, so a
        /// response with IsBegin set still counts as not on free spins here.
        /// </summary>
        private bool IsOnFreeSpins => _response.Current.TotalFreeSpins > 0 &&
                                      !_response.Current.FreeSpins.IsBegin;

        public Slot263WheelAnticipationComponent(ISlotSceneProvider sceneProvider, IResponseProvider<SpinResponse> response, IReelEngine engine, Slot263Config config)
        {
            // The icon id is copied once here, so a later Load on the config does not change what
            // this component looks for.
            _iconId = config.ScatterWildIconId;
            _sceneProvider = sceneProvider;
            _response = response;
            _engine = engine;
        }

        public override void Initialize()
        {
            base.Initialize();
            _reel = _sceneProvider.SlotScene.FindById<ControlNode>("lucky_reel");
            _engine.ReelStoped += OnReelStoped;
            _engine.SlotsStoped += OnSlotsStoped;
        }

        private void OnReelStoped(int reel)
        {
            // Example: reel 2 stops, and ViewReels[1] and ViewReels[2] both contain the icon
            // outside free spins, so "show" is posted. A stop of reel 1 or 2 that fails the check
            // posts nothing.
            if (reel == LuckyReelId
                && IsReelFeatured(StartReelId)
                && IsReelFeatured(LuckyReelId)
                && !IsOnFreeSpins)
            {
                _reel.PostStateMachineEvent("show");
            }
            else if (reel == FinishReelId)
            {
                _reel.PostStateMachineEvent("default");
            }
        }

        private bool IsReelFeatured(int reel)
        {
            // The reel id indexes ViewReels directly; the check passes if the icon appears
            // anywhere in that reel's visible column.
            return _response.Current.ViewReels[reel].Contains(_iconId);
        }

        private void OnSlotsStoped()
        {
            _reel.PostStateMachineEvent("default");
        }

        public override void Deinitialize()
        {
            _engine.ReelStoped -= OnReelStoped;
            base.Deinitialize();
        }
    }
}
