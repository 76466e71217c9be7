// Stand-in for the engine's Monosyne.Graphics.Effects.EffectFactory: makes an effect by its type number, one of a
// type, kept for later asks.
using System;
using System.Collections.Generic;

namespace Monosyne.Graphics.Effects
{
    public class EffectFactory
    {
        private readonly RenderSupport _renderSupport;
        private readonly Dictionary<uint, Effect> _effects = new Dictionary<uint, Effect>();

        public EffectFactory(RenderSupport renderSupport)
        {
            _renderSupport = renderSupport;
        }

        public Effect CreateEffect(uint type)
        {
            if (_effects.TryGetValue(type, out var effect)) return effect;
            switch (type)
            {
                case VertexColor.IntType:
                    effect = new VertexColor(_renderSupport);
                    break;
                case ColorModulate.IntType:
                    effect = new ColorModulate(_renderSupport);
                    break;
                default:
                    throw new ArgumentException($"Unknown effect type {type}", nameof(type));
            }
            _effects.Add(type, effect);
            return effect;
        }
    }
}
