/*
 * Manages a tooltip's shown state and a full-screen touch hook node placed beside the tooltip's
 * parent scene. AddHook marks the tooltip shown and attaches the hook, while Hide and HideAsync
 * first run their subclass callback, then clear the shown flag and detach the hook. Through
 * CloseOnTooltipClickType, subclasses choose whether a touch on the hook closes the tooltip and
 * whether the touch is consumed.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using Monosyne;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UserInterface.Tooltips.Abstract
{
    public abstract class TooltipControllerBase : IDisposable
    {
        protected abstract CloseTooltipType CloseOnTooltipClickType { get; }

        protected ContainerNode ParentScene { get; set; }

        protected WidgetNode TouchHook { get; private set; }

        protected bool IsDisposed { get; private set; }

        public bool IsShown { get; protected set; }

        protected virtual void AddHook()
        {
            IsShown = true;
            AddTouchHook();
        }

        public async Task HideAsync()
        {
            await OnHideAsync();
            IsShown = false;
            RemoveTouchHook();
        }

        public void Hide()
        {
            OnHide();
            IsShown = false;
            RemoveTouchHook();
        }

        protected virtual Task OnHideAsync()
        {
            return TaskUtils.CompletedTask;
        }

        protected virtual void OnHide()
        {
        }

        protected virtual void AddTouchHook()
        {
            // The hook is built once and then reused, so the close mode read here stays fixed for
            // the hook's lifetime; its touch area is the rectangle of the projection planes at the
            // moment of creation.
            if (TouchHook == null)
            {
                TouchHook = new WidgetNode(ParentScene.Game) {TouchableArea = ParentScene.Game.RenderContext.DeviceContext.ProjectionState.Description.Planes.ToRectangle()};
                switch (CloseOnTooltipClickType)
                {
                    case CloseTooltipType.DoNotClose:
                        // No touch handler is wired in this mode; the hook only sits one draw
                        // order below the tooltip's scene.
                        TouchHook.DrawOrder = ParentScene.DrawOrder - 1;
                        break;
                    case CloseTooltipType.CloseAndHandleClick:
                        TouchHook.TouchEvent += (o, e) =>
                            e.FilterEvent<TouchEvent>(() => TouchHookOnTouch(e), true);
                        break;
                    case CloseTooltipType.CloseAndPropagateClick:
                        TouchHook.TouchEvent += (o, e) =>
                            e.FilterEvent<TouchEvent>(Hide, AcceptTouchEvent(e));
                        break;
                    default:
                        TouchHook.TouchEvent += (o, e) => e.FilterEvent<TouchEvent>(() => TouchHookOnTouch(e), true);
                        break;
                }
            }

            if (TouchHook.Parent == null)
            {
                // Added as a sibling of ParentScene; if that scene has no parent, the hook stays
                // detached.
                ParentScene.Parent?.AddChild(TouchHook);
            }
        }

        private void TouchHookOnTouch(AbstractTouchEvent touchEvent)
        {
            // The touch is accepted only when the tooltip was visible, but Hide runs either way.
            if (IsShown)
            {
                touchEvent.Accept();
            }

            Hide();
        }

        private void RemoveTouchHook()
        {
            if (TouchHook?.Parent != null)
            {
                ParentScene.Parent?.RemoveChild(TouchHook, ComponentRemoveMode.ByReparent);
            }
        }

        protected virtual bool AcceptTouchEvent(AbstractTouchEvent touchEvent)
        {
            return false;
        }

        public virtual void Dispose()
        {
            if (IsShown)
            {
                Hide();
            }

            RemoveTouchHook();
            TouchHook?.Dispose();
            IsDisposed = true;
        }
    }
}
