/*
 * Watches the hotspot row on reels 1 and 3 of the first reel engine during base-game spins and
 * drives the hotspot animator when icons from an allowed set land there.
 * Handle(HighlightIconsInHotspotsEvent) fills that set, and OnReelStoped checks reel 1 and then
 * reel 3 as each reel stops. The same allowed icon on both reels sets _shouldHighlightBoth, which
 * Run later turns into a highlight plus win-icon animation. OnSlotsAccelerated clears the per-spin
 * flags when the next spin starts, and the Start, End and free-spin recovery handlers hide or
 * reset the spots.
 */
namespace TelmeRia.Slot.Slot.Slot200
{
    using System.Threading.Tasks;
    using Components;
    using Core;
    using Core.BaseGame.GameStateMachine.States;
    using Core.EventArgs.FreeSpins;
    using Core.ReelNetAPI;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine.V2ToV3Migration;
    using ReelsEngine.V2ToV3Migration.V3;
    using Shared.Slot.MultiEngine;
    using Slots.Common;
    using Slots.Common.Utils.Machines;
    using Slots.Common.Utils.Sounds;
    using Quests;
    using System.Collections.Generic;

    internal class HotspotLogicComponent : ListenerSlotComponent, IListener<HighlightIconsInHotspotsEvent>, IListener<Start>, IListener<End>, IRunnerComponent
    {
        /// <summary>
        /// Row index used in every column of ViewReels; the reel indexes below count from zero, so
        /// the hotspots are on the second and fourth reels.
        /// </summary>
        private const int HotspotsLineIndex = 1;
        private const int FirstHotspotReelIndex = 1;
        private const int SecondHotspotReelIndex = 3;

        private readonly IHotspotAnimation _animator;
        private readonly int _diceIconId;
        /// <summary>
        /// Icon ids that count as a hotspot hit. It is empty until the first highlight event
        /// arrives, so until then no reel stop counts as a hit.
        /// </summary>
        private List<int> _hotspotIconsIds;
        /// <summary>
        /// Set when reel 1's hotspot hits; reel 3 is only checked while this is true, and it stays
        /// set until OnSlotsAccelerated clears it.
        /// </summary>
        private bool _isFirstHotspotHit;
        private bool _shouldHighlightBoth;

        public HotspotLogicComponent(IHotspotAnimation animator, int diceIconId)
        {
            this._hotspotIconsIds = new List<int>();

            this._animator = animator;
            this._diceIconId = diceIconId;
        }

        /// <summary>
        /// Needs MachineEnvironment to be a MultiEngineMachineEnvironment, otherwise the `as`
        /// yields null and this access throws; only engine 0 is watched.
        /// </summary>
        private ReelEngine MainEngine => (this.MachineEnvironment as MultiEngineMachineEnvironment).MultiReelEngines.ReelEngines[0];

        public override void Subscribe()
        {
            base.Subscribe();

            this.GameStateMachine.FreeSpinRecovery.ParamedEntered += this.OnFreeSpinRecovery;

            this.MainEngine.ReelStoped += this.OnReelStoped;
            this.MainEngine.SlotsAccelerated += this.OnSlotsAccelerated;
        }

        private void OnFreeSpinRecovery(SpinResponse current, SpinResponse previous)
        {
            this._animator.HideBoth();
        }

        public override void Unsubscribe()
        {
            if (this.GameStateMachine != null)
            {
                this.GameStateMachine.FreeSpinRecovery.ParamedEntered -= this.OnFreeSpinRecovery;
            }

            this.MainEngine.ReelStoped -= this.OnReelStoped;
            this.MainEngine.SlotsAccelerated -= this.OnSlotsAccelerated;

            base.Unsubscribe();
        }

        /// <summary>
        /// Holds the runner only when both hotspots matched: the extra reference is released after
        /// the highlight finishes and then both win-icon animations, which run together, finish.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (this._shouldHighlightBoth)
            {
                awaiter.AddRef();

                await this._animator.HighlightBothAsync();

                await Task.WhenAll(
                    this._animator.WinIcon(FirstHotspotReelIndex, HotspotsLineIndex),
                    this._animator.WinIcon(SecondHotspotReelIndex, HotspotsLineIndex));

                awaiter.Release();
            }
        }

        private void OnSlotsAccelerated()
        {
            // Runs before the flags are cleared, so the spots still reflect the spin that just
            // ended.
            if (this._shouldHighlightBoth)
            {
                this._animator.MakeBothStatic();
            }

            // Both top pieces are put back only in the base game, ready for the new spin.
            if (!this.IsFreeSpinsOn && !this.IsReSpinsOn)
            {
                this._animator.PutLeftTop();
                this._animator.PutRightTop();
            }

            this._isFirstHotspotHit = false;
            this._shouldHighlightBoth = false;
        }

        /// <summary>
        /// When PreviousResponse is null the lifted comparison is false, so only the current
        /// response decides.
        /// </summary>
        private bool IsReSpinsOn => this.CurrentResponse.ReSpinCount > 0 || this.PreviousResponse?.ReSpinCount > 0;

        private bool IsFreeSpinsOn => this.CurrentResponse.FreeSpins.Count > 0 || this.PreviousResponse?.FreeSpins.Count > 0;

        public void Handle(HighlightIconsInHotspotsEvent message)
        {
            // Replaces the set instead of adding to it, and the dice icon is always included; a
            // message with ids 4 and 7 gives [dice, 4, 7].
            this._hotspotIconsIds.Clear();
            this._hotspotIconsIds.Add(this._diceIconId);
            this._hotspotIconsIds.AddRange(message.IcondIds);
        }

        public void Handle(Start message)
        {
            this._shouldHighlightBoth = false;

            this._animator.HideBoth();
        }

        public void Handle(End message)
        {
            this._animator.ResetSpots();
        }

        private bool IsSpotOnReelHit(int reelIndex)
        {
            // ViewReels is indexed by reel first and then by row.
            var iconId = this.CurrentResponse.ViewReels[reelIndex][HotspotsLineIndex];

            return this._hotspotIconsIds.Contains(iconId);
        }

        private void OnReelStoped(int reelIndex)
        {
            // Hotspots are ignored while either the current or the previous response has respins
            // or free spins.
            if (this.IsReSpinsOn || this.IsFreeSpinsOn)
            {
                return;
            }

            // Reel 1 is judged as soon as it stops. The sound name embeds the icon id, so icon 5
            // plays "icon_landing_5_sound".
            if (reelIndex == FirstHotspotReelIndex && this.IsSpotOnReelHit(FirstHotspotReelIndex))
            {
                this._isFirstHotspotHit = true;

                var iconId = this.CurrentResponse.ViewReels[FirstHotspotReelIndex][HotspotsLineIndex];

                // Left top is not seen because of the landing animation of the icon - need to put it manually.
                if (iconId == this._diceIconId)
                {
                    this._animator.PutLeftBottom();
                }

                this.PlayLandSound($"icon_landing_{iconId}_sound");

                this._animator.LandFirstSpot();
                this._animator.LandIcon(FirstHotspotReelIndex, HotspotsLineIndex);
            }
            else if (reelIndex == SecondHotspotReelIndex && this._isFirstHotspotHit)
            {
                if (this.IsSpotOnReelHit(SecondHotspotReelIndex))
                {
                    var firstReelIconId = this.CurrentResponse.ViewReels[FirstHotspotReelIndex][HotspotsLineIndex];
                    var secondReelIconId = this.CurrentResponse.ViewReels[SecondHotspotReelIndex][HotspotsLineIndex];

                    if (firstReelIconId == secondReelIconId)
                    {
                        this._shouldHighlightBoth = true;

                        var iconId = this.CurrentResponse.ViewReels[FirstHotspotReelIndex][HotspotsLineIndex];

                        // Right top is not seen because of the landing animation of the icon.
                        var shoudlPutRightBottom = iconId == this._diceIconId;

                        // Also left bottom because we put top above bottom.
                        this.PlayLandSound($"icon_landing_{iconId}_sound", true);

                        if (shoudlPutRightBottom)
                        {
                            this._animator.PutRightBottom();

                            // Left bottom
                            this.PlayLandSound($"icon_13_sound");
                        }

                        this._animator.LandSecondSpot();
                        this._animator.LandIcon(SecondHotspotReelIndex, HotspotsLineIndex);
                    }                    
                }
            }
        }

        /// <summary>
        /// Finds the node by id in SoundsScene. With stop set, a sound that is already playing is
        /// stopped first, so it restarts from the beginning.
        /// </summary>
        private void PlayLandSound(string name, bool stop = false)
        {
            var soundNode = this.MachineEnvironment.SoundsScene.FindById(name);

            var player = SoundPlayerWrapperBuilder.ToSoundWrapper(soundNode);

            if (stop)
            {
                player.Stop();
            }

            player.Play();
        }
    }
}
