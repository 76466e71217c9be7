/*
 * Plays a full-row wild feature during spins. It loads a feature object that has a bg_wild child,
 * places it in the scene and hooks into the game logic's states. When a spin result shows one row
 * with the wild id on every reel, the request-to-stop step waits for the feature's intro animation
 * while the game is sped up, then starts the cycle animation. Entering free spins, ending them or
 * making a new request stops the feature, and moving on to free spins hides bg_wild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Actions;
using TelmeRia.Core.ActionsProvider;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameLogic;
using TelmeRia.Core.BaseGame.GameLogic.Props;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Slot.Slot48;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot49;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot49
{
    class Slot49FreeSpinWildComponent : SlotComponent    
    {
        private Monosyne.Components.GameComponent feature;
        private Monosyne.Components.GameComponent bg_wild;
        LoadContext loadContext;
        IReelAnimationActivator featureActivator;
        const int DEFAULT_WILD_ID = 2;
        int wildId;

        public Slot49FreeSpinWildComponent(int wild = DEFAULT_WILD_ID)
        {
            wildId = wild;
        }

        public override void Load(LoadContext context)
        {
            loadContext = context;
            feature = TelmeRia.Shared.Utils.Load(context.ResourceFactory, "slot/feature.object");
            bg_wild = feature.FindById<Monosyne.Components.GameComponent>("bg_wild");
            featureActivator = new FeatureActivator(feature, new FeatureNameConvention());
        }

        /// <summary>
        /// Needs Load first, because it uses the stored context and feature. The feature goes under
        /// feature_holder if the scene has one, otherwise directly under the scene root.
        /// </summary>
        public override void Initialize()
        {
            (loadContext.Scene.BfSearch<Monosyne.Components.GameComponent>("feature_holder") ?? loadContext.Scene).AddChild(feature);
            CreateAnimation();
        }

        void CreateAnimation()
        {
            loadContext.ReelsGame.GameLogic.EndFreeSpin.Entered += () =>
            {
                featureActivator.Stop();
            };

            loadContext.ReelsGame.GameLogic.FreeSpin.Entered += () =>
            {
                featureActivator.Stop();
            };

            loadContext.ReelsGame.GameLogic.MakeRequest.Entered += () =>
            {
                featureActivator.Stop();
            };
            
            loadContext.ReelsGame.GameLogic.NextProcessToFreeSpin.Triggered += entered =>
            {
                bg_wild.GetStateMachine().SendEvent(new ParamEvent<string>("hide"));
            };

            loadContext.ReelsGame.GameLogic.MakeRequestToStoppingNextProcess.Action = new LazyAction(() =>
            {
                // The spin result is read inside the lambda, so each run sees the view reels of
                // the latest response.
                int wildIndex = GetWildIndex(loadContext.ResponseWrapper.SpinResult.viewReels);
                if (wildIndex > -1)
                {
                    // The action does nothing itself. Its length, the feature animation duration
                    // cast to int, is the wait before the game moves on.
                    EmptyIntervalAction action = new EmptyIntervalAction((int)featureActivator.AnimationDuration(wildIndex, wildIndex, -1, wildIndex));
                    action.Beginning += () =>
                    {
                        // Accelerate at the start is paired with Decelerate when the action is
                        // done.
                        MachineEnvironment.EventAggregator.SendMessage<Accelerate>();
                        if (bg_wild != null && bg_wild.GetStateMachine() != null)
                        {
                            bg_wild.GetStateMachine().SendEvent(new ParamEvent<string>("show"));
                        }
                        featureActivator.Start(wildIndex, wildIndex, -1, wildIndex);
                    };
                    action.Done += () =>
                    {
                        MachineEnvironment.EventAggregator.SendMessage<Decelerate>();
                        // After the intro finishes, the cycle animation is started on the same
                        // row.
                        featureActivator.Start(wildIndex, wildIndex, -1, FeatureActivator.CycleAnimation);
                    };
                    return action;
                }
                return new EmptyIntervalAction(0);
            });
        }

        /// <summary>
        /// Returns the first row index where every reel shows wildId, or -1 if there is none.
        /// Example: reels [5,2,7], [1,2,3] and [2,2,4] with wildId 2 give 1. viewReels must not be
        /// empty, and each reel needs at least as many rows as the first one.
        /// </summary>
        int GetWildIndex(List<List<int>> viewReels)
        {
            for (int i = 0; i < viewReels.First().Count; i++)
            {
                if (viewReels.All(x => x[i] == wildId))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
