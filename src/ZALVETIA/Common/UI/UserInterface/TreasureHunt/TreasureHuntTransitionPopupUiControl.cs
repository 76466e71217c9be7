/*
 * Popup with no result value (Unit) that, on initialization, picks one of three preloader events
 * at random. It sends that event to the preloader node found inside boardTransitionPopup.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt
{
  [SceneResource("TreasureHunt/BoardTransitionPopup/scene.object")]
  public class TreasureHuntTransitionPopupUiControl : PopupV3Layout<Unit>
  {
    protected ProjectionSizeNode _boardTransitionPopup;
    protected ControlNode _preloader;

    public TreasureHuntTransitionPopupUiControl(ContainerNode node) : base(node)
    {
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      List<Action> list = new List<Action>()
          {
              new Action(this.Preloader_PreloaderAria),
              new Action(this.Preloader_PreloaderCoffin),
              new Action(this.Preloader_PreloaderCoins)
          };
      // Next(0, list.Count) returns 0, 1 or 2, giving each preloader the same chance; for example,
      // 1 calls Preloader_PreloaderCoffin. A new Random is created on every initialization.
      list[new Random().Next(0, list.Count)]();
    }

    public void Preloader_PreloaderCoffin()
    {
      this._preloader.StateMachine.SendEvent("preloaderCoffin");
    }

    public void Preloader_PreloaderAria()
    {
      this._preloader.StateMachine.SendEvent("preloaderAria");
    }

    public void Preloader_PreloaderCoins()
    {
      this._preloader.StateMachine.SendEvent("preloaderCoins");
    }

    protected override void InitializeComponents()
    {
      this._boardTransitionPopup = this._sceneObject.FindById<ProjectionSizeNode>("boardTransitionPopup");
      // The preloader is searched inside boardTransitionPopup, so that lookup must come first.
      this._preloader = this._boardTransitionPopup.FindById<ControlNode>("preloader");
      base.InitializeComponents();
    }

    /// <summary>
    /// Mirrors the event strings. The methods use literals.
    /// </summary>
    public static class States
    {
      public const string PreloaderCoffin = "preloaderCoffin";
      public const string PreloaderAria = "preloaderAria";
      public const string PreloaderCoins = "preloaderCoins";
    }
  }
}
