/*
 * Declares the builder that assembles a game's common slot parts: custom config for a sub-game id,
 * slot parameters, provider registrar, response provider factory, components, footer, preloader
 * and feature manager. It is IDisposable, so whoever creates it also releases it.
 */
using System;
using ZALVETIA.Common.UserInterface.Slot;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using Slots.Common.Machines;

namespace TelmeRia.PririTix.Components
{
   public interface ICommonComponentsBuilder : IDisposable
   {
      void BuildCustomGameConfig(int subGameId);

      IGraphicsSlotParams GetSlotParameters();

      IProviderRegistrar BuildProviderRegistrar();

      IProviderFactory BuildResponseProviderFactory();

      void BuildComponents();

      ISlotComponent[] GetComponents();

      FooterComponent FooterComponent { get; }

      ISlotPreloaderControl BuildPreloader(Game game, IResourceFactory resourceFactory);

      /// <summary>
      /// The feature manager needs a StartGameResponse, so it can only be built once that response
      /// is available.
      /// </summary>
      GameFeatureManager BuildFeatureManager(StartGameResponse startGame);
   }
}
