/*
 * Big-size boost indicator, built from its own scene resource. It implements the base indicator's
 * hooks with two node state machines. Show, Transition and Hide drive the BoostIndicator node,
 * while BoostState and UltraBoostState switch the nested boostType node between its two boosted
 * looks. Every multiplier text under boostType is handed to the base class through
 * MultiplierTextCollection.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.BoostMode.Indicator
{
    [SceneResource("BoostMode/BoostIndicator/BoostIndicatorBig.object")]
     public class BoostIndicatorBigUiControl :BoostIndicatorBaseUiControl
     {
          /// <summary>
          /// Event names; the first three are sent to the indicator node and the last two to the
          /// boost type node.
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
          /// Null until InitializeComponents runs. It holds every node with id MultiplierText under
          /// boostType, not only the first one found.
          /// </summary>
          protected override IReadOnlyCollection<BitmapTextNode> MultiplierTextCollection
          {
               get { return _boostTypeMultiplierText; }
          }

          public BoostIndicatorBigUiControl(AbstractNode root) : base(root)
          {
          }

          public override void Show()
          {
              BoostIndicator_Show();
          }

          public override void Transition()
          {
               BoostIndicator_Transition();
          }

          public override void Hide()
          {
               BoostIndicator_Hide();
          }

          /// <summary>
          /// The base hooks for the two boost levels act only on the boostType state machine and
          /// leave the indicator's visibility unchanged.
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
          /// boostType is looked up inside BoostIndicator, and the texts inside boostType, so the
          /// lookups must run in this order. The base runs after the fields are set.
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
