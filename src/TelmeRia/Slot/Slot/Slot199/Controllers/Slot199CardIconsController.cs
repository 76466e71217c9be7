/*
 * Keeps a list of the overlay card models it has handed out and manages their scene nodes. Landing
 * models come from the provider, get recorded here and are returned to the caller. The caller can
 * then attach fly cards to them and add their nodes to a holder. Clearing either removes the nodes
 * from a holder and disposes them, or, through Dispose, only disposes the models.
 */
using System;
using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Slot.Slot199.Models;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
    internal class Slot199CardIconsController : IDisposable
    {
        private readonly ICardFeaturesProvider _cardsProvider;
        
        public IList<OverlayIconModel> IconsModels { get; } = new List<OverlayIconModel>();

        public Slot199CardIconsController(ICardFeaturesProvider cardsProvider)
        {
            _cardsProvider = cardsProvider;
        }
        
        public IList<StaticCardIconModel> GetLandingModels(IDictionary<int, PositionState> states)
        {
            // Only models not already present, according to the list's Contains, are recorded. The
            // full provider result is still returned, including any that were already tracked.
            var landingIconModles = _cardsProvider.GetCardLandingIconModels(states);

            foreach (var landingIconModle in landingIconModles)
            {
                if (!IconsModels.Contains(landingIconModle))
                    IconsModels.Add(landingIconModle);
            }

            return landingIconModles;
        }
        
        /// <summary>
        /// Pairs models by index, so landingIconModels must have at least as many items as the
        /// provider returns for it.
        /// </summary>
        public void AttachFlyCards(IList<StaticCardIconModel> landingIconModels)
        {
            var flyCardModels = _cardsProvider.GetFlyCardModels(landingIconModels);
            
            for (int i = 0; i < flyCardModels.Count; i++)
            {
                var staticCardModel = landingIconModels[i];
                var flyCardModel = flyCardModels[i];
                staticCardModel.AttachFlyCardComponent(flyCardModel);
            }
        }

        public void AddItemsInHolder(ContainerNode holder, IList<OverlayIconModel> models)
        {
            foreach (var iconModel in models)
            {
                // A null holder is skipped for every item, so nothing is added and no error is
                // raised.
                holder?.AddChild(iconModel.IconGameComponent);
            }
        }
        
        /// <summary>
        /// Nodes are removed with the Dispose mode and then each model is disposed. With a null
        /// holder only the models are disposed, and the list is emptied in both cases.
        /// </summary>
        public void DeleteAllItems(ContainerNode iconsHolder)
        {
            foreach (var iconModel in IconsModels)
            {
                iconsHolder?.RemoveChild(iconModel.IconGameComponent, ComponentRemoveMode.Dispose);
                iconModel.Dispose();
            }
            
            IconsModels.Clear();
        }

        /// <summary>
        /// Unlike DeleteAllItems, this does not detach nodes from any holder. It only disposes the
        /// tracked models.
        /// </summary>
        public void Dispose()
        {
            foreach (var iconModel in IconsModels)
            {
                iconModel.Dispose();
            }
          
            IconsModels.Clear();
        }
    }
}
