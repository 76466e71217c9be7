/*
 * Turns landed wild icons into flying gifts. When a landing animator reports an icon has finished
 * landing, the icon's gift node is hidden, and if the icon belongs to one of the gift groups, that
 * group's flying-object activator sends a gift to its target. A shared Awaiter gains a reference
 * when each flight starts and loses one after the GiftFlyEnded message has been answered, so Run
 * can hold the runner until the flights are done. A new spin request or the end of free spins
 * drops that awaiter and posts to the gift nodes of every gift icon again.
 */
namespace TelmeRia.Slot.Slot.Slot203.Progressive
{
    using TelmeRia.Core;
    using TelmeRia.Core.BaseGame.GameStateMachine.States;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.Actions.Stop;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.Slot.Slot125;
    using TelmeRia.Slot.SlotCommon.Slot203;
    using Monosyne.Components;
    using Monosyne.Ext;
    using System.Collections.Generic;
    using System.Linq;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common.Utils;
    using Slots.Common.Utils.Machines;
    using TelmeRia.Shared.Slot.MultiEngine;
    using Monosyne.Scene.V3;

    internal class Slot203WildLandingAnimationComponent : BaseLandingAnimationComponent<BaseLandingAnimator>, Slots.Common.IListener<TelmeRia.Core.EventArgs.FreeSpins.End>
    {
        /// <summary>
        /// Scene resource loaded by each flying-object activator as the flying gift.
        /// </summary>
        private const string FlyObjectName = "slot/wild_fly.object";

        private readonly Slot203Config _slotConfig;
        private readonly Slot203Helper _slotHelper;
        /// <summary>
        /// Groups of icon ids; group i is served by activator i, which flies to
        /// "gift_fly_target{i}".
        /// </summary>
        private readonly int[][] _giftIcons;

        /// <summary>
        /// Filled in Initialize with one activator per gift group, in the same order as _giftIcons.
        /// </summary>
        private readonly List<Slot125FlyingObjectActivatorBase> _flyingObjectActivators = new List<Slot125FlyingObjectActivatorBase>();

        private ReelEngine _reelEngine;
        /// <summary>
        /// Null until the first gift flight of a spin starts, and cleared again on the next spin
        /// request.
        /// </summary>
        private Awaiter _awaiter;
        private SoundPlayerNode _giftFlySound;

        public Slot203WildLandingAnimationComponent(
            int engineIndex,
            bool playLandingAfterStopPressed,
            int[] iconsIds,
            Slot203Config slotConfig,
            Slot203Helper slotHelper,
            int[][] giftIcons) 
                : base(engineIndex.GetArray(), playLandingAfterStopPressed, iconsIds)
        {
            this._slotConfig = slotConfig;
            this._slotHelper = slotHelper;
            this._giftIcons = giftIcons;
        }

        public override void Initialize()
        {
            base.Initialize();

            var multiMachineEnvironment = (MultiEngineMachineEnvironment)this.MachineEnvironment;

            // With three gift groups this makes three activators that share "fly_holder" and
            // target gift_fly_target0, 1 and 2.
            for (int i = 0; i < this._giftIcons.Length; ++i)
            {
                var flyingObjectActivator = new Slot203FlyingObjectActivator(
                    this.MachineEnvironment.SlotScene,
                    this.MachineEnvironment.Game,
                    this.MachineEnvironment.ResourceFactory,
                    multiMachineEnvironment.MultiReelEngines.ReelEngines,
                    FlyObjectName,
                    "fly_holder",
                    $"gift_fly_target{i}",
                    this._slotConfig);

                this._flyingObjectActivators.Add(flyingObjectActivator);
            }

            // Icon lookups in PostStateToIcon always use the first reel engine's icon model.
            this._reelEngine = multiMachineEnvironment.MultiReelEngines.ReelEngines.First();

            this._giftFlySound = UtilsV3.GetSound(this.MachineEnvironment.SoundsScene.FindById<AbstractNode>("gift_fly_sound"));

            // Hooked on every landing animator here and unhooked in Deinitialize, so each landing
            // end reaches OnLandingEnded once.
            this._landingAnimators.ForEach(x => x.OnLandingEnded += this.OnLandingEnded);
        }

        public override void Subscribe()
        {
            base.Subscribe();

            this.MachineEnvironment.GameScene.ActiveChanged += this.OnActiveChanged;

            this.GameStateMachine.MakeRequest.ParamedEntered += this.OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            this.MachineEnvironment.GameScene.ActiveChanged -= this.OnActiveChanged;

            if (this.GameStateMachine != null)
            {
                this.GameStateMachine.MakeRequest.ParamedEntered -= this.OnMakeRequest;
            }

            base.Unsubscribe();
        }

        public override void Deinitialize()
        {
            // Flights still in progress are stopped before teardown.
            this._flyingObjectActivators.ForEach(x => x.Stop());

            this._landingAnimators.ForEach(x => x.OnLandingEnded -= this.OnLandingEnded);

            base.Deinitialize();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            // Flights pause while the game scene is inactive and resume when it becomes active
            // again.
            this._flyingObjectActivators.ForEach(x => x.Pause(!pulser.Active));
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // Drops one reference from the previous spin's awaiter and then forgets it, so the
            // flights of the next spin start a new count.
            this._awaiter?.Release();

            this._awaiter = null;

            this.PostStateToIcons(this._giftIcons, "show");
        }

        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.End message)
        {
            this.PostStateToIcons(this._giftIcons, "show");
        }

        private void PostStateToIcons(int[][] icons, string state)
        {
            // Visits every icon id in every gift group.
            icons.ForEach(x => x.ForEach(y => this.PostStateToIcon(y, "show")));
        }

        private void PostStateToIcon(int iconId, string state)
        {
            var icon = this._reelEngine.IconModel.Icon(iconId) as AbstractNode;

            icon?.FindById<AbstractNode>("gift").PostStateMachineEvent(state);
        }

        /// <summary>
        /// The awaiter is created lazily, and each flight adds one reference. The fly sound is
        /// stopped before playing, so it restarts for every flight.
        /// </summary>
        private void OnGiftFlyStarted(GameComponent scene)
        {
            if (this._awaiter == null)
            {
                this._awaiter = new Awaiter();
            }

            this._awaiter.AddRef();

            this._giftFlySound.Stop();
            this._giftFlySound.Play();
        }

        /// <summary>
        /// Each finished flight sends GiftFlyEnded with its group index and a fresh awaiter holding
        /// one reference, then waits until a listener releases it. Only then is the shared
        /// reference released; `?.` skips this if a new spin request has already cleared the shared
        /// awaiter.
        /// </summary>
        private async void OnGiftFlyEnded(int index)
        {
            var awaiter = new Awaiter();

            awaiter.AddRef();

            this.MachineEnvironment.EventAggregator.SendMessage(new Slot203Events.GiftFlyEnded(index, awaiter));

            await awaiter.Task;

            this._awaiter?.Release();
        }

        private void OnLandingEnded(int engineIndex, int reelIndex, int lineIndex, int iconId)
        {
            this.PostStateToIcon(iconId, "hide");

            // The helper maps the icon id to a group; any value other than WrongIconIndex is used
            // directly as an index into _flyingObjectActivators.
            var index = this._slotHelper.GetWildIconIndex(this._giftIcons, iconId);

            if (index != this._slotHelper.WrongIconIndex)
            {
                this._flyingObjectActivators[index].StartFlying(engineIndex, reelIndex, lineIndex, this.OnGiftFlyStarted, () => this.OnGiftFlyEnded(index));
            }
        }

        /// <summary>
        /// Runs the base first. If any flight started this spin, the runner gets an extra reference
        /// that is released only once every flight has ended and been answered.
        /// </summary>
        public override async void Run(Awaiter<bool> awaiter)
        {
            base.Run(awaiter);

            if (this._awaiter != null)
            {
                awaiter.AddRef();

                await this._awaiter.Task;

                awaiter.Release();
            }
        }
    }
}
