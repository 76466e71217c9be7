using Monosyne.Entities;
using ReelsEngine;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Base of the substitute wilds: holds the reels game, reads its engine's icon model and entity engine (the engine is
    /// made after the load), and clears the substitutes laid over the reels (entities marked "SubstituteAnim") when the
    /// next spin is requested.
    /// </summary>
    public class SubstituteWildComponent : SlotComponent
    {
        protected BaseReelsGame _reelsGame;
        protected ResponseWrapper _responseWrapper;
        protected IIconModel _iconModel => _reelsGame.ReelEngine.IconModel;
        protected Engine _engine => _reelsGame.ReelEngine.EntitiesEngine;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _reelsGame = context.ReelsGame;
            _responseWrapper = context.ResponseWrapper;
        }

        public override void Unload(LoadContext context)
        {
            _reelsGame = null;
            _responseWrapper = null;
            base.Unload(context);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _reelsGame.GameLogic.MakeRequest.Entering += ClearSubstitutes;
        }

        public override void Unsubscribe()
        {
            _reelsGame.GameLogic.MakeRequest.Entering -= ClearSubstitutes;
            base.Unsubscribe();
        }

        private void ClearSubstitutes()
        {
            _engine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }
    }
}
