/*
 * Middle-size boost indicator, loaded from its own scene resource. It fills in the base
 * indicator's hooks by sending events to two nodes. Show, Hide and Transition go to the
 * BoostIndicator node's state machine, and BoostState and UltraBoostState go to the nested
 * boostType node. The multiplier texts found under boostType reach the base class through
 * MultiplierTextCollection.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.BoostMode.Indicator
{
     [SceneResource("BoostMode/BoostIndicator/BoostIndicatorMiddle.object")]
     public class BoostIndicatorMiddleUiControl :BoostIndicatorBaseUiControl
     {
          /// <summary>
          /// Event names: show, transition and hide target the indicator node, while boosted and
          /// ultra_boosted target the boost type node.
          /// </summary>
          public static class States
          {
               public const string Show = "show";
               public const string Transition = "transition";
               public const string Hide = "hide";
               public const string Boosted = "boosted";
               public const string UltraBoosted = "ultra_boosted";
          }

          protected ControlNode _boostIndicator;
          protected ControlNode _boostType;
          protected IReadOnlyCollection<BitmapTextNode> _boostTypeMultiplierText;
          /// <summary>
          /// Returns null before InitializeComponents; afterwards it returns all MultiplierText
          /// nodes under boostType.
          /// </summary>
          protected override IReadOnlyCollection<BitmapTextNode> MultiplierTextCollection
          {
               get { return _boostTypeMultiplierText; }
          }

          public BoostIndicatorMiddleUiControl(AbstractNode root) : base(root)
          {
          }

          public override void Show()
          {
              BoostIndicator_Show();
          }

          public override void Hide()
          {
               BoostIndicator_Hide();
          }

          public override void Transition()
          {
               BoostIndicator_Transition();
          }

          /// <summary>
          /// Maps the two boost levels onto the boostType state machine only; the indicator node's
          /// show or hide state stays as it is.
          /// </summary>
          protected override void BoostState()
          {
              BoostType_Boosted();
          }

          protected override void UltraBoostState()
          {
              BoostType_UltraBoosted();
          }

          public void BoostIndicator_Show()
          {
              _boostIndicator.StateMachine.SendEvent(States.Show);
          }

          public void BoostIndicator_Transition()
          {
              _boostIndicator.StateMachine.SendEvent(States.Transition);
          }

          public void BoostIndicator_Hide()
          {
              _boostIndicator.StateMachine.SendEvent(States.Hide);
          }

          public void BoostType_Boosted()
          {
              _boostType.StateMachine.SendEvent(States.Boosted);
          }

          public void BoostType_UltraBoosted()
          {
              _boostType.StateMachine.SendEvent(States.UltraBoosted);
          }

          /// <summary>
          /// Lookups are nested, with the indicator node found in the scene root, boostType inside
          /// it, and the texts inside boostType. The fields are set before the base initialization
          /// runs.
          /// </summary>
          protected override void InitializeComponents()
          {
              _boostIndicator = _sceneObject.FindById<ControlNode>("BoostIndicator");
              _boostType = _boostIndicator.FindById<ControlNode>("boostType");
              _boostTypeMultiplierText = _boostType.FindAllById<BitmapTextNode>("MultiplierText");
              base.InitializeComponents();
          }
     }
}
