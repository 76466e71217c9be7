/*
 * Base for this slot's feature animations. It keeps the load context and game scene from
 * construction, and Initialize takes the reel engine, the icon model and the drawable component
 * index. A full-screen video scene is loaded on first use, attached to the game scene, then sized
 * and centered; it is reused until UnLoadVideoScene or Dispose detaches it. StartActionAsync runs
 * an action on the game scene's frame pulse and turns its completion into a Task. It tracks the
 * latest activator so that Dispose can stop it.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using System;
    using System.Threading.Tasks;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Shared;
    using TelmeRia.Shared.Slot.Events;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Slot.Components;
    using TelmeRia.PririTix;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.SlotCommon;

    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Components;
    using Monosyne.Entities;
    using Index = Monosyne.Entities.Index;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;

    using ReelsEngine;
    using ReelsEngine.Components;
    using ReelsEngine.Entities;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common.SlotUi.Footer;
    using Slots.Common.SlotUi.ReelTape;

    internal class Slot80AnimationBase
    {
        protected readonly LoadContext Context;
        protected readonly GameComponent GameScene;
        protected Core.ReelEngine ReelEngine;
        protected IIconModel IconModel;
        /// <summary>
        /// Component index used to read drawable indexes from reel entities. It is set only in
        /// Initialize, which must run before subclasses read it.
        /// </summary>
        protected Index DrawableIndex;

        /// <summary>
        /// Activator of the most recently started action; Dispose stops it.
        /// </summary>
        private ActionActivator _actionActivator;
        /// <summary>
        /// Cached video scene. It is null until the first ShowVideoActions call, and null again
        /// after unloading.
        /// </summary>
        private AbstractNode _videoScene;

        protected Slot80AnimationBase(LoadContext context)
        {
            Context = context;
            GameScene = context.GameScene;
        }

        public virtual void Initialize(MachineEnvironment machineEnvironment)
        {
            ReelEngine = machineEnvironment.ReelEngine;
            IconModel = machineEnvironment.IconModel;
            DrawableIndex = ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
        }

        /// <summary>
        /// Builds a three-step sequence: post "play" to the video's state machine, wait as long as
        /// the play state's enter action lasts, then post "default". The wait length is read when
        /// the sequence is built, not when it runs, and the scene is loaded at build time even if
        /// the video id is not found.
        /// </summary>
        protected AbstractIntervalAction ShowVideoActions(string scenePath, string videoId)
        {
            LoadVideoScene(scenePath);

            var video = _videoScene.FindById<ControlNode>(videoId);

            if (video == null)
            {
                // A missing video id yields a zero-length action, so callers can still compose the
                // result.
                return new EmptyIntervalAction();
            }

            return new SequenceInterval(

                new FuncIntervalAction(
                    delegate
                        {
                            video.PostStateMachineEvent("play");
                        }),

                new EmptyIntervalAction(
                    video.StateMachine.FindStateById("play").EnterAction.DurationInMilliseconds),

                new FuncIntervalAction(
                    delegate
                        {
                            video.PostStateMachineEvent("default");
                        }));
        }

        private void LoadVideoScene(string scenePath)
        {
            // Loads only once, so a different scenePath passed later has no effect while a scene
            // is loaded.
            if (_videoScene != null)
            {
                return;
            }

            _videoScene = Context.ResourceFactory.Load<AbstractNode>(scenePath);

            GameScene.AddChild(_videoScene);

            // Size and position are corrected after the scene is attached, through virtual hooks
            // that subclasses may override.
            CorrectVideoSize(_videoScene);
            CorrectVideoPosition(_videoScene);
        }

        public void UnLoadVideoScene()
        {
            if (_videoScene == null)
            {
                return;
            }

            GameScene.RemoveChild(_videoScene);
            // Clearing the field lets the next ShowVideoActions load and attach the scene again.
            _videoScene = null;
        }

        protected virtual void CorrectVideoSize(AbstractNode videoScene)
        {
            if (Utils.IsIPad)
            {
                // On iPad the video takes the same scale as Context.Scene; on other devices its
                // scale stays as loaded.
                videoScene.GetTransformModel().Scale = Context.Scene.GetTransformModel().Scale;
            }
        }

        protected virtual void CorrectVideoPosition(AbstractNode videoScene)
        {
            videoScene.CenterSceneFullPosition();
        }

        protected FuncIntervalAction GetHoldSpinButtonAction()
        {
            return new FuncIntervalAction(
                delegate
                    {
                        // The message carries no payload, and it is sent when the action runs, not
                        // when it is built.
                        Context.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>(null);
                    });
        }

        /// <summary>
        /// Returns a task that completes when abstractAction raises Done. The task is only ever
        /// given a result, once, through TrySetResult.
        /// </summary>
        protected Task StartActionAsync(AbstractAction abstractAction)
        {
            var taskSource = new TaskCompletionSource<Unit>();

            var actionActivator = new ActionActivator(GameScene.GetFramePulse(), abstractAction);
            _actionActivator = actionActivator;
            // onDone is assigned in two steps so the handler can unsubscribe itself from Done.
            Action onDone = null;
            onDone = delegate
                {
                    actionActivator.Stop();
                    // Clears the field only if no newer action has replaced it. This way an older
                    // action that finishes does not drop the activator that Dispose needs to stop.
                    if (_actionActivator == actionActivator)
                    {
                        _actionActivator = null;
                    }
                    abstractAction.Done -= onDone;
                    taskSource.TrySetResult(Unit.Nothing);
                };
            abstractAction.Done += onDone;
            actionActivator.Start();

            return taskSource.Task;
        }

        public void Dispose()
        {
            // Stops only the most recently started activator, then detaches the video scene.
            _actionActivator?.Stop();
            UnLoadVideoScene();
        }
    }
}
