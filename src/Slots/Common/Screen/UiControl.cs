using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;

namespace Slots.Common.Screen
{
    /// <summary>
    /// A piece of UI: a control node that holds the root node of its scene. Initialize looks the
    /// scene's nodes up (InitializeComponents) and then wires them (OnInitialize); Dispose deinitializes
    /// the control and disposes its scene.
    /// </summary>
    public class UiControl : ControlNode
    {
        protected readonly AbstractNode _sceneObject;

        public UiControl(AbstractNode sceneObject) : base(sceneObject.Game)
        {
            _sceneObject = sceneObject;
            Id = sceneObject.Id;
            AddChild(sceneObject);
        }

        public AbstractNode SceneObject => _sceneObject;

        public IFramePulse FramePulse => Game.FramePulse;

        public bool IsActive => Active;

        private bool _initialized;

        private readonly List<IDisposable> _owned = new List<IDisposable>();

        /// <summary>
        /// Ties the object's lifetime to the control: it is disposed with the control.
        /// </summary>
        public void AddOwnership(IDisposable owned)
        {
            _owned.Add(owned);
        }

        /// <summary>
        /// Runs once; a second call does nothing.
        /// </summary>
        public void Initialize()
        {
            if (_initialized) return;
            InitializeComponents();
            OnInitialize();
            _initialized = true;
        }

        /// <summary>
        /// Loads the scene's nodes into the control's fields: Initialize.
        /// </summary>
        protected void Load() => Initialize();

        /// <summary>
        /// Looks up the scene's nodes into the control's fields.
        /// </summary>
        protected virtual void InitializeComponents()
        {
        }

        /// <summary>
        /// Runs after InitializeComponents, with every field set.
        /// </summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>
        /// Runs when an initialized control is disposed, before its scene goes.
        /// </summary>
        protected virtual void OnDeinitialize()
        {
        }

        public override void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed) return;
            if (disposing)
            {
                if (_initialized) OnDeinitialize();
                foreach (var owned in _owned) owned?.Dispose();
                _owned.Clear();
                _sceneObject.Dispose();
            }
            base.Dispose();
        }
    }
}
