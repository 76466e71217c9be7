/*
 * Wraps the shared progressive game with a sun-and-moon intro. PrepareToShow loads the
 * progressAnim scene, attaches it under animation_holder and hooks its Anim state. Start then
 * either plays that intro or shows the game at once. Entering Anim hides the Sun and Moon nodes,
 * and leaving it announces that the internal animation stopped and calls Show. OnEnded and Dispose
 * detach the intro node, and OnEnded also makes Sun and Moon visible again. If Start runs without
 * a prepared intro, the field is null and the game opens directly.
 */
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Machine;
using Slots.Common.Scene.Resources.Slot;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Scene.V3;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot54
{
    public class Slot54ProgressiveGameComponent : ProgressiveGameComponent
    {
        private AbstractNode _sun;
        private AbstractNode _moon;
        private ControlNode _moonSunAnim;
        public Slot54ProgressiveGameComponent(SlotUiControlFactory slotUiControlFactory, IResourceFactory resourceFactory, GameComponent gameScene, LoadContext.ScatterGameRequestAsync miniGameRequestAsync, IEventAggregator eventAggregator) :
            base(slotUiControlFactory, resourceFactory, gameScene, miniGameRequestAsync, eventAggregator)
        {
        }

        public override void PrepareToShow()
        {
            _moonSunAnim = _resourceFactory.Load<AbstractNode>("slot/progressAnim.object") as ControlNode;
            _sun = _gameScene.FindById<AbstractNode>("Sun");
            _moon = _gameScene.FindById<AbstractNode>("Moon");
            var animHolder = _gameScene.FindById<AbstractNode>("animation_holder");
            // If either the holder or the loaded object is missing, the intro is dropped and Start
            // falls back to calling Show directly.
            if (animHolder != null && _moonSunAnim != null)
            {
                animHolder.AddChild(_moonSunAnim);
                var anim = _moonSunAnim.StateMachine.FindStateById<AbstractState>("Anim");
                if(anim != null)
                {
                    anim.Entering += () =>
                    {
                        if (_sun != null)
                        {
                            _sun.Visible = false;
                        }
                        if (_moon != null)
                        {
                            _moon.Visible = false;
                        }
                    };
                    anim.Exited += () =>
                    {
                        ((IEventPublisher)_eventAggregator).SendMessageAsync(new SlotEvents.InternalAnimation{Started = false});
                        Show();
                    };
                }
                else
                {
                    // Without an Anim state nothing would ever call Show, so the node is detached
                    // and cleared to force the direct path.
                    animHolder.RemoveChild(_moonSunAnim);
                    _moonSunAnim = null;
                }
               
            }
            else
            {
                _moonSunAnim = null;
            }
            // This is set on every path, including when the intro was dropped.
            IsPrepared = true;
        }

        public override void Start(double coins)
        {
            // Coins are stored first because, with the intro, the game is shown only later from
            // the Anim exit handler.
            _coins = coins;
            if (_moonSunAnim != null)
            {
                _moonSunAnim.PostStateMachineEvent("Anim");
            }
            else
            {
                Show();
            }
        }

        protected override void OnEnded()
        {
            // This handler is removed from the game's end event so the same subscription cannot
            // call it again for a later game.
            _progressiveGame.OnEnded -= OnEnded;
            if (_sun != null)
            {
                _sun.Visible = true;
            }
            if (_moon != null)
            {
                _moon.Visible = true;
            }
            // Reading the parent from the node covers the case where PrepareToShow already dropped
            // the intro and the field is null.
            var animHolder = _moonSunAnim?.Parent;
            if (animHolder != null)
            {
                animHolder.RemoveChild(_moonSunAnim);
                _moonSunAnim = null;
            }
            base.OnEnded();
        }

        public override void Dispose()
        {
            _sun = null;
            _moon = null;
            var animHolder = _moonSunAnim?.Parent;
            if (animHolder != null)
            {
                animHolder.RemoveChild(_moonSunAnim);
                _moonSunAnim = null;
            }
            base.Dispose();
        }
    }
}
