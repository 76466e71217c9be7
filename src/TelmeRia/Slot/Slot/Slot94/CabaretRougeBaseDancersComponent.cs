/*
 * Base for the dancer wild feature: it loads a dancer scene chosen by the subclass, attaches it to
 * the first reel's holder, and registers the dancer with a shared wild activator. After each spin,
 * Run tests the last reel through the subclass's IsNeedRun. When respins remain, it starts respins
 * and plays the dancer's appearance between popup-open and popup-closed messages; when no respins
 * remain and a transform is pending, it ends them. On game start, a restored response with respins
 * left is replayed by finding reels filled entirely with the dancer icon. Load must run before
 * ProcessEnvironment, which fills the ReelsPoints array that Load sizes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Actions.Interval.Timer;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Monosyne.Tools;
using ReelsEngine;
using ReelsEngine.Components;
using Monosyne.Ext;
using ReelsEngine.Machine;
using ReelsEngine.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Managers;
using Slots.Common.Managers.Meters;
using Slots.Common.Model.Audio;
using Slots.Common.Model.BetConfig;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot94
{
    public abstract class CabaretRougeBaseDancersComponent : EnvironmentComponent, IRunnerComponent
    {
        /// <summary>
        /// The placeholder takes PathIndex, so each subclass loads its own scene file.
        /// </summary>
        private const string ScenePath = "slot/wild/wild{0}.object";

        private Game _game;
        private readonly IEventAggregator _eventAggregator;
        private IResourceFactory _resourceFactory;
        protected IGraphicsSlotParams SlotParams;
        protected ReelEngine ReelEngine;
        protected Monosyne.Entities.Index DrawIdx;
        protected Monosyne.Components.GameComponent SlotScene;
        protected Monosyne.Components.GameComponent SoundsScene;
        protected AbstractNode Scene;
        protected CabaretRougeReferenceObject ReferenceObject;
        private SequenceInterval _girlWalkAction;
        protected ControlNode Dancer;
        protected ContainerNode[] ReelsPoints;
        private ContainerNode _startPoint;
        protected SoundPlayerNode BgAppearSound;
        protected SoundPlayerNode DancerSound;
        protected abstract int PathIndex { get; }
        protected abstract int IconIndex { get; }

        protected abstract bool IsNeedRun(List<int> lastReel);

        /// <summary>
        /// True when no respins remain in the current response and the reference object reports a
        /// pending transform.
        /// </summary>
        protected bool IsFinishReSpin => GameStateMachine.Stop.CurrentResponse.ReSpinCount == 0 && ReferenceObject.IsNeedTransform;

        /// <summary>
        /// Without dancers a fresh empty action is returned, so callers can always place the result
        /// in a parallel interval.
        /// </summary>
        public AbstractIntervalAction DancerAction => ReferenceObject.IsHaveDancers ? _girlWalkAction : new EmptyIntervalAction();

        public CabaretRougeBaseDancersComponent(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public override void Load(LoadContext context)
        {
            _game = context.Game;
            _resourceFactory = context.ResourceFactory;
            SlotParams = context.SlotParams;
            SlotScene = context.Scene;
            SoundsScene = context.SoundsScene;
            // One holder per reel; the holders are looked up in ProcessEnvironment.
            ReelsPoints = new ContainerNode[SlotParams.ReelCount];
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntering += InitGameOnParamedEntering;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntering;
            }
        }
        
        public override void ProcessEnvironment()
        {
            ReelEngine = MachineEnvironment.ReelEngine;
            DrawIdx = ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            for (int i = 0; i < ReelsPoints.Length; i++)
            {
                var point = SlotScene.FindById<ContainerNode>(string.Format("wildHolder_reel{0}", i));
                ReelsPoints[i] = point;
            }

            _startPoint = ReelsPoints[0];
            // The holder's original draw order is saved so restoreDrawOrder can put it back after
            // fixPositionsAction or AppearDancerAsync has raised it to int.MaxValue.
            int walkDrawOrder = _startPoint.DrawOrder;
            
            Scene = _resourceFactory.Load<AbstractNode>(string.Format(ScenePath, PathIndex));
            Dancer = Scene.FindById<ControlNode>("wild");
            ReferenceObject = new CabaretRougeReferenceObject(_game, Scene, ReelsPoints);
            ReferenceObject.AddChild(Scene);
            
            _startPoint.AddChild(ReferenceObject);
            ReferenceObject.SetVisibility(false);

            var fixPositionsAction = new FuncIntervalAction(() =>
            {
                Dancer.PostStateMachineEvent("static");
                _startPoint.DrawOrder = int.MaxValue;
                
                ReferenceObject.UpdatePositions();
            });
            
            var restoreDrawOrder = new FuncIntervalAction(() =>
            {
                _startPoint.DrawOrder = walkDrawOrder;
            });

            // Order matters: the draw order is restored first, the walk plays to completion, and
            // only then is the dancer set to static and the positions updated with the holder
            // raised again.
            _girlWalkAction = new SequenceInterval(restoreDrawOrder, Dancer.PostStateMachineEventAndWait("walk"), fixPositionsAction);
            
            BgAppearSound = UtilsV3.GetSound(SoundsScene.BfSearch<AbstractNode>("girl_bg_anim"));
            DancerSound = UtilsV3.GetSound(SoundsScene.FindById<AbstractNode>("girl_dance"));
            
            // If the environment holds no CabaretRougeWildActivator, one is created and installed;
            // otherwise the existing one is reused, so every dancer component registers into the
            // same activator.
            var wildActivator = MachineEnvironment.WildActivator as CabaretRougeWildActivator;
            if (wildActivator == null)
            {
                wildActivator = new CabaretRougeWildActivator(ReelEngine, DancerSound);
                MachineEnvironment.WildActivator = wildActivator;
            }

            wildActivator.AddDancer(IconIndex, Dancer);
        }
        
        protected virtual void ToMakeRequestOnTriggered(Event @event)
        {
            // When respins finish, the dancer display is cleared and reel 0 is redrawn with this
            // component's icon.
            if (IsFinishReSpin)
            {
                ClearAndApplyShift(IconIndex, 0);
            }
        }

        private void InitGameOnParamedEntering(SpinResponse current, SpinResponse previous)
        {
            var response = GameStateMachine.Stop.CurrentResponse;
            // Only a restored response with respins left triggers recovery; the bool result is
            // ignored here.
            if (response.ReSpinCount > 0)
            {
                IsRecoveryRespins(response.ViewReels);
            }
        }
        
        protected virtual bool IsRecoveryRespins(List<List<int>> viewReels)
        {
            var isSpecialIcon = false;
            for (int i = 0; i < viewReels.Count; i++)
            {
                var reel = viewReels[i];
                // A reel matches only when every visible icon is this dancer's icon; an empty reel
                // also matches, since both counts are 0.
                if (reel.Count(icon => icon == IconIndex) == reel.Count)
                {
                    ReferenceObject.AddDancer(i);
                    isSpecialIcon = true;
                }
            }

            if (isSpecialIcon)
            {
                // StartReSpins runs once, however many reels matched.
                StartReSpins();
            }
            
            return isSpecialIcon;
        }
        
        protected void ClearAndApplyShift(int iconIndex, int reelIndex)
        {
            Clear();
            ApplyShift(iconIndex, reelIndex);
        }

        protected void ApplyShift(int iconIndex, int reelIndex)
        {
            // Walks every row of one reel, stopping each stopped entity's animation and then
            // setting its draw index through SetDrawId.
            for (int i = 0; i < SlotParams.LineCount; i++)
            {
                var entity = ReelEngine.GetStopedEntity(reelIndex, i);
                if (entity != null)
                {
                    ReelEngine.StopAnimation(entity, string.Empty);
                    SetDrawId(i, iconIndex, entity);
                }
            }
        }
        
        private void SetDrawId(int slotRow, int iconIndex, Monosyne.Entities.Entity entity)
        {
            // Row 0 gets a complex index built from iconIndex and the height and width of the
            // super symbol whose Index equals IconIndex, and the write is skipped if the value
            // already matches. If no such super symbol exists, row 0 is left unchanged. Every
            // other row is set to -1.
            if (slotRow == 0)
            {
                var specialSymbol = SlotParams.SuperSymbols.FirstOrDefault(item => item.Index == IconIndex);
                if (specialSymbol != null)
                {
                    var complexIndex = Symbol.GetComplexIndex(iconIndex, specialSymbol.Height, specialSymbol.Width);
                    if (entity.Get<int>(DrawIdx) != complexIndex)
                    {
                        entity.Set(DrawIdx, complexIndex);
                    }
                }
            }
            else
            {
                entity.Set(DrawIdx, -1);
            }
        }

        private void Clear()
        {
            ReferenceObject.SetVisibility(false);
            ReferenceObject.Positions.Clear();
        }

        protected void AddAnimation(ITransition transition)
        {
            var currentAnimation = transition.TransitionAction;
            // The transition's current action is captured before SetLazyAnimation is called, so
            // the lazy animation wraps that earlier action and evaluates DancerAction each time it
            // runs.
            transition.SetLazyAnimation(() => new ParallelInterval(DancerAction, currentAnimation));
        }

        public virtual async void Run(Awaiter<bool> awaiter)
        {
            var response = GameStateMachine.Stop.CurrentResponse;
            var viewReels = response.ViewReels;
            // The last reel is the one passed to IsNeedRun, so viewReels must hold at least
            // ReelCount reels.
            var lastReel = viewReels[SlotParams.ReelCount - 1];
            
            if (IsNeedRun(lastReel) && response.ReSpinCount > 0)
            {
                // AddRef holds the awaiter until the appearance finishes and Release runs; the
                // popup messages bracket the same span.
                awaiter.AddRef();
                MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();

                await AppearDancerAsync(awaiter);

                MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
                awaiter.Release();
            }

            // This branch cannot fire in the same call as the appearance branch, because that one
            // needs ReSpinCount above zero and IsFinishReSpin needs it to be zero.
            if (IsFinishReSpin)
            {
                EndReSpins();
            }
        }

        protected virtual Task AppearDancerAsync(Awaiter<bool> awaiter)
        {
            StartReSpins();
            // Here -1 is passed to AddDancer, whereas recovery passes the index of each matching
            // reel.
            ReferenceObject.AddDancer(-1);
            _startPoint.DrawOrder = int.MaxValue;

            for (int i = 0; i < SlotParams.LineCount; i++)
            {
                var entity = ReelEngine.GetStopedEntity(SlotParams.ReelCount - 1, i);
                entity?.Set(DrawIdx, 7);
            }

            return BgDancerAnimation(awaiter);
        }

        protected async Task BgDancerAnimation(Awaiter<bool> awaiter)
        {
            // The background sound and anim event play only when Positions holds exactly one
            // entry; otherwise the task completes at once.
            if (ReferenceObject.Positions.Count == 1)
            {
                awaiter.AddRef();
                BgAppearSound.Play();
                // The anim event is awaited before switching back to static, and the extra awaiter
                // reference keeps Run's caller waiting in the meantime.
                await Dancer.PostStateMachineEventAsync("anim");
                Dancer.PostStateMachineEvent("static");
                awaiter.Release();
            }
        }

        protected void StopAnimation()
        {
            for (int i = 0; i < SlotParams.ReelCount; i++)
            {
                StopAnimation(i);
            }
        }
        
        protected void StopAnimation(int reelIndex)
        {
            for (int i = 0; i < SlotParams.LineCount; i++)
            {
                var stopEntity = ReelEngine.GetStopedEntity(reelIndex, i);
                if (stopEntity != null)
                {
                    ReelEngine.StopAnimation(stopEntity, string.Empty);
                }
            }
        }

        private void StartReSpins()
        {
            // Sends the game-specific respin message asynchronously, then the shared respin Start
            // synchronously with a new awaiter and zero values.
            _eventAggregator.SendMessageAsync<CabaretRougeRespins.Start>();
            _eventAggregator.SendMessage(new Start(new TelmeRia.Core.Awaiter(), 0, 0));
        }

        private void EndReSpins()
        {
            _eventAggregator.SendMessageAsync<CabaretRougeRespins.End>();
            _eventAggregator.SendMessage(new End(new TelmeRia.Core.Awaiter(), 0, 0, 0));
        }
    }
}
