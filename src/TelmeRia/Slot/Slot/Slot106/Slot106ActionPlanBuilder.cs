/*
 * Builds the Monosyne interval-action timelines that stop the reels after a normal spin, stop them
 * during a respin and start them for a respin, with anticipation effects, reel velocity changes
 * and sounds along the way. Each builder method collects steps into a list and wraps them in a
 * SequenceInterval, so steps run in list order. The start plan runs that sequence alongside a wait
 * that ends only when every moving reel reports acceleration. Slot106ActionPlanBuilderComponent
 * creates the builder when the environment is processed, and needs Load to have run first so the
 * scene is available for the respins anticipation activator.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using Line = TelmeRia.Core.ReelNetAPI.Line;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot106.ReSpin;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine;
using Action = System.Action;
using IntervalAction = Monosyne.Actions.Interval.AbstractIntervalAction;

namespace TelmeRia.Slot.Slot.Slot106
{
    internal class Slot106ActionPlanBuilder : BaseActionPlanBuilder
    {
        /// <summary>
        /// Drives the respin anticipation effect per reel; each plan starts it on some reels, and
        /// the stop plans switch all of it off with StopAll.
        /// </summary>
        readonly Slot106RespinsAnticipationActivator _anticipationActivator;
        private readonly Slot106ReelParams _parameters;

        public Slot106ActionPlanBuilder(ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            string animationName,
            IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons, 
            IWildEnumerator wildEnumerator,
            Slot106RespinsAnticipationActivator anticipationActivator,
            Slot106ReelParams parameters) : base(
            engine, 
            lineModel, 
            lineRenderer, 
            animationName, 
            anticipatorActivator, 
            wildActivator, 
            featureActivator, 
            wildIcons, 
            wildEnumerator)
        {
            _anticipationActivator = anticipationActivator;
            _parameters = parameters;
        }
        
        /// <summary>
        /// Stops the reels one by one in reel order. For each reel it may first speed the last reel
        /// up, then schedules the stop after SpinStopDelay, ends the base anticipator animations,
        /// and picks either anticipation sounds or plain stop sounds.
        /// </summary>
        public override IntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels,
            IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, 
            IReelSoundModel sounds)
        {
            var actions = new List<IntervalAction>(Engine.ReelConfig.ReelCount);
            var anticipatorOn = true;
            for (var reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
            {
                var reelI = reel;
                // The last reel is sped to AnticipatedSpinSpeed before its stop only when the reel
                // params do not set With2WildReels and IsRespin holds for the two reels before it.
                if (reel == Engine.ReelConfig.ReelCount - 1 && !_parameters.With2WildReels && IsRespin(viewReels, _parameters))
                    actions.Add(Discrete(anticipationConfig.ContinueDurationAnticipating,
                        () =>
                        {
                            _anticipationActivator.Start(reelI);
                            Engine.ChangeVelocity(reelI, new Vector2D(0, anticipationConfig.AnticipatedSpinSpeed),
                                anticipationConfig.AcceleratedDuration);
                            sounds.GetReelAccelerationSound().Play();
                        })
                );

                actions.Add(Discrete(spinConfig.SpinStopDelay, () => Engine.Stop(reelI, viewReels[reelI])));
                
                actions.Add(BuildStopAnticipatorAnimations(anticipationConfig));
                
                // This is an assignment, not a comparison: anticipatorOn stays true only while
                // every reel so far, this one included, contains symbol 1. Example: reels 0 and 1
                // contain 1 and reel 2 does not, so reels 0 and 1 get anticipator sounds and reels
                // 2 onward play the stop sound, even if a later reel contains 1 again.
                if (anticipatorOn = viewReels[reel].Contains(1) && anticipatorOn)
                {
                    actions.Add(Sounds.Play(sounds.GetAnticipatorSound(reelI, 0)));
                    actions.Add(Sounds.Play(sounds.GetReelAccelerationSound()));
                    actions.Add(new FuncIntervalAction(()=>
                    {
                        anticipatorActivator[0].Start(reelI, 0, 0, 0);
                    }, true));
                }
                else
                {
                    actions.Add(Sounds.Play(sounds.GetStopReelSound()));
                    actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
                }
            }

            // Waits for all reels to rest before switching off effects and spin sounds, so they
            // don't cut out while a reel still moves.
            actions.Add(Spin.WaitForSlotStop(Engine));
            
            // анимированный Anticipator отключаем
            actions.Add(new FuncIntervalAction(() =>
            {
                _anticipationActivator.StopAll();
            }, true));
            
            actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
            actions.Add(Sounds.FadeStop(sounds.GetStartSpinSound()));
            
            return new SequenceInterval(actions);
        }

        /// <summary>
        /// Stops only the respinned reels that are not stuck, strictly one after another: each stop
        /// is followed by a wait for that reel, then its sounds and all respin anticipation are
        /// reset before the next reel. stickedMap needs at least RespinnedReels.Count entries.
        /// </summary>
        public IntervalAction BuildStopRespinPlan(bool[] stickedMap, int respin, 
            List<List<int>> viewReels, List<Line> winLines,
            IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, 
            IReelSoundModel sounds)
        {
            var actions = new List<IntervalAction>();
            var anticipatorOn = true;
            for (var reel = 0; reel < _parameters.RespinnedReels.Count; reel++)
            {
                if(stickedMap[reel])
                    continue;
                var reelI = reel;
                // anticipatorOn is read before this reel updates it, so the first unstuck reel is
                // always sped up. On respin 0, later reels are sped up only while every earlier
                // unstuck reel held Character or 2; on later respins every unstuck reel is.
                if (respin > 0 || anticipatorOn)
                    actions.Add(Discrete(anticipationConfig.ContinueDurationAnticipating,
                        () =>
                        {
                            _anticipationActivator.Start(reelI);
                            Engine.ChangeVelocity(reelI, new Vector2D(0, anticipationConfig.AnticipatedSpinSpeed),
                                anticipationConfig.AcceleratedDuration);
                            sounds.GetReelAccelerationSound().Play();
                        })
                    );
                
                anticipatorOn &= viewReels[reel].Contains(_parameters.Character) || viewReels[reel].Contains(2);

                actions.Add(Discrete(spinConfig.SpinStopDelay, () => Engine.Stop(reelI, viewReels[reelI])));
                    
                actions.Add(Spin.WaitForStopReel(Engine, reelI));
                
                actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
                actions.Add(Sounds.Play(sounds.GetStopReelSound()));
                
                // анимированный Anticipator отключаем
                actions.Add(new FuncIntervalAction(() => _anticipationActivator.StopAll(), true));
            }
            return new SequenceInterval(actions);
        }
        
        /// <summary>
        /// Starts each unstuck respinned reel after its own SpinStartDelay and returns a plan that
        /// finishes only once all of them have reported ReelAccelerated.
        /// </summary>
        public IntervalAction BuildStartRespinPlan(bool[] stickedMap, 
            ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            var actions = new List<IntervalAction>(Engine.ReelConfig.ReelCount);

            // Holds one bit per respinned reel, and bits of stuck reels are cleared below.
            // Example: 3 respinned reels give 0b111, and with reel 1 stuck the mask becomes 0b101.
            int reelAccelerateMask = (1 << _parameters.RespinnedReels.Count) - 1;
            for (int reel = 0, r = 0; reel < _parameters.RespinnedReels.Count; reel++)
            {
                if (stickedMap[reel])
                {
                    reelAccelerateMask &= ~(1 << reel);
                    continue;
                }
                int reelI = reel;                
                // активер анимации напряжения, на первом обходе барабанов
                if(r++ == 0)
                    actions.Add(new FuncIntervalAction(() => 
                    {
                        _anticipationActivator.Start(reelI);
                        sounds.GetReelAccelerationSound().Play();
                    }, true));
                actions.Add(Discrete(spinConfig.SpinStartDelay, 
                    () => Engine.Start(reelI, new Vector2D(0, spinConfig.SpinSpeed), spinConfig.AccelerationDuration)));
            }

            // Дополнительное ожидание
            var wait = new EmptyIntervalAction(0){ DurationInMilliseconds = int.MinValue };
            // Declared as null first so the lambda can refer to itself and unsubscribe once the
            // mask reaches zero.
            System.Action<int> accelerated = null;

            accelerated = reel =>
            {
                // With mask 0b101, reel 0 accelerating leaves 0b100, then reel 2 leaves 0, which
                // ends the wait.
                reelAccelerateMask &= ~(1 << reel);
                if (reelAccelerateMask == 0)
                {
                    wait.End();
                    Engine.ReelAccelerated -= accelerated;
                }
            };

            Engine.ReelAccelerated += accelerated;
            // The plan ends only when both the staggered start sequence and the acceleration wait
            // are done.
            return new ParallelInterval(
                new SequenceInterval(actions),
                wait);
        }
        
        /// <summary>
        /// viewReels is indexed by reel here; the check is true when every symbol on the
        /// third-to-last and second-to-last reels is Character or 2.
        /// </summary>
        static bool IsRespin(List<List<int>> viewReels, Slot106ReelParams parameters)
        {
            return viewReels[viewReels.Count - 2].All(x => x == parameters.Character || x == 2) &&
                   viewReels[viewReels.Count - 3].All(x => x == parameters.Character || x == 2);
        }
        
        /// <summary>
        /// Runs the callback from the ValueChange event of a discrete action built from the given
        /// delay and 0; the delays come from the spin and anticipation configs.
        /// </summary>
        static IntervalAction Discrete(int delay, Action action)
        {
            var fi = new DiscreteIntervalAction<int>().WithParameters(delay, 0);
            
            fi.ValueChange += i => action();
            
            return fi;
        }
    }
    
    internal class Slot106ActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        private GameComponent _scene;
        
        Slot106ReelParams _reelParameters;
        
        public Slot106ActionPlanBuilderComponent(Slot106ReelParams reelParameters)
        {
            _reelParameters = reelParameters;
        }

        public override void Load(TelmeRia.Slot.SlotCommon.LoadContext context)
        {
            base.Load(context);
            // ProcessEnvironment passes this scene to the respins anticipation activator, so Load
            // must run before it.
            _scene = context.Scene;
        }

        public override void ProcessEnvironment()
        {
            MachineEnvironment.AbstractActionPlanBuilder = new Slot106ActionPlanBuilder(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator,
                MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons,
                _graphicsSlotParams.WildEnumerator, 
                new Slot106RespinsAnticipationActivator(_scene, MachineEnvironment.ReelConfig), 
                _reelParameters);
        }
    }
}
