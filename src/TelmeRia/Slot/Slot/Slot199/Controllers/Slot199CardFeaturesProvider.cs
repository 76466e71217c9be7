/*
 * Turns per-position card states into overlay card models. The landing pass builds one static card
 * for each dictionary entry, always using the configured overlay card asset. Each card sits in a
 * 1x1 cell at its reel and line, and the entry's state is kept as the card's Id. The fly-card pass
 * then walks those static models in order and builds a matching fly card for each, loading the
 * asset by that stored Id. The controller can therefore pair the two lists by index.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot199.Models;
using ReelsEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
    internal class Slot199CardFeaturesProvider : ICardFeaturesProvider
    {
        private readonly IIconBuilder _iconsBuilder;
        private readonly Vector2D _symbolSize;
        private readonly int _staticCardId;

        public Slot199CardFeaturesProvider(IIconBuilder iconsBuilder, IReelsConfig reelsConfig, Slot199RegularConfig regularConfig)
        {
            _iconsBuilder = iconsBuilder;
            _symbolSize = reelsConfig.SymbolSize;
            _staticCardId = regularConfig.OverlayStaticCardId;
        }

        public IList<StaticCardIconModel> GetCardLandingIconModels(IDictionary<int, PositionState> positionStates)
        {
            var staticIconModels = new List<StaticCardIconModel>();

            // Output order follows the dictionary's enumeration order. An empty dictionary yields
            // an empty list.
            foreach (var slotState in positionStates)
            {
                var position = slotState.Key;
                var positionsModel = slotState.Value;
                // Every landing card uses the same configured asset id. The state only becomes the
                // model's Id, which later selects the fly-card asset.
                var iconGameComponent = _iconsBuilder.BuildIconGameComponentById(_staticCardId);
                var bounds = new Rectangle(positionsModel.Reel, positionsModel.Line, 1, 1);
                
                var iconPositionsModel = new IconPositionsModel(positionsModel.Reel, positionsModel.Line,
                                                      TransformationType.Static, 3,
                                                      position);
                var newModel = new StaticCardIconModel(iconGameComponent, positionsModel.State, bounds, 
                                                       _symbolSize, iconPositionsModel);
                // Positioning happens here, before the model is returned, so callers receive
                // already placed cards.
                newModel.SetPosition();
                staticIconModels.Add(newModel);
            }
            
            return staticIconModels;
        }
        
        /// <summary>
        /// Output has the same count and order as the input, which is what AttachFlyCards relies on
        /// when it pairs items by index.
        /// </summary>
        public IList<FlyCardIconModel> GetFlyCardModels(IList<StaticCardIconModel> cardModels)
        {
            var copyIconModels = new List<FlyCardIconModel>();

            foreach (var model in cardModels)
            {
                var position = model.PositionModel.RootPosition;
                // model.Id is the position state stored by the landing pass, so a state of 4 loads
                // card_icon_4.
                var iconGameComponent = _iconsBuilder.BuildIconGameComponentById(model.Id);
                var iconPositionsModel = new IconPositionsModel(model.PositionModel.Reel, model.PositionModel.Line,
                                                                TransformationType.Static, 3, 
                                                                position);

                var iconModel = new FlyCardIconModel(iconGameComponent, model.IconBounds,
                                                     model.SymbolSize, iconPositionsModel, model.Id);
                copyIconModels.Add(iconModel);
            }

            return copyIconModels;
        }
    }
}
