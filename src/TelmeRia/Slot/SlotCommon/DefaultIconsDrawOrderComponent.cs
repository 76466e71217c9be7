/*
 * Sets the draw-order comparers of the environment's static and animated icon renderers from lists
 * of icon ids given to the constructor, using DefaultIconsComparer. Load must run before
 * Initialize, because Initialize reads the environment that Load stores.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;


namespace TelmeRia.Slot.SlotCommon
{
    internal class DefaultIconsDrawOrderComponent : SlotComponent
    {
        protected GameEnvironment _gameEnvironment;
        protected readonly IList<int> _upperStaticIcons;
        protected readonly IList<int> _upperAnimIcons;

        public DefaultIconsDrawOrderComponent(IList<int> upperStaticIcons = null, IList<int> upperAnimIcons = null)
        {
            // An omitted static list becomes empty, so a static comparer is always installed; an
            // omitted animated list stays null and leaves that renderer's comparer untouched.
            _upperStaticIcons = upperStaticIcons ?? new List<int>();
            _upperAnimIcons = upperAnimIcons;
        }

        public override void Load(LoadContext context)
        {
            _gameEnvironment = context.GameEnvironment;
        }

        public override void Initialize()
        {
            CreateStaticIconsComparer();
            CreateAnimIconsComparer();
        }

        protected virtual void CreateStaticIconsComparer()
        {
            _gameEnvironment.IconRenderObject.IconDrawOrderComparer = new DefaultIconsComparer(_upperStaticIcons);
        }

        protected virtual void CreateAnimIconsComparer()
        {
            if (_upperAnimIcons != null)
            {
                _gameEnvironment.AnimIconRenderObject.IconDrawOrderComparer = new DefaultIconsComparer(_upperAnimIcons);
            }
        }
    }
}
