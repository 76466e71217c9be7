/*
 * Flies a win-amount token away from a store card. Start writes the amount into the token and
 * moves it onto the card's bounds, and then the base class flies it with the action built by
 * GetFlyAction. That action waits a configured delay, shows the token, plays its appear animation
 * and then runs the base flight. GetPosition returns the token's current position and GetRotation
 * returns zero, so the flight reports the placement made by SetWinTextAndPosition.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon.Slot163;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Machines;
using System.Collections.ObjectModel;

namespace TelmeRia.Slot.Slot.Slot163.MonsterBook;

internal class Slot163FlyingObjectActivator : Slot125FlyingObjectActivatorBase
{
    private readonly Slot163Config _config;

    public Slot163FlyingObjectActivator(GameComponent scene, Game game, IResourceFactory resourceFactory, ReadOnlyCollection<ReelEngine> reelEngines, string flyObjectName,
        Slot163Config config)
        : base(scene, game, resourceFactory, reelEngines, flyObjectName, "fly_holder", "fly_target")
    {
        _config = config;
    }

    public void Start(double winAmount, AbstractNode cardBounds, Action onFlyEnded)
    {
        StartFlying(0, 0, 0, x =>
        {
            SetWinTextAndPosition(x, cardBounds, winAmount);
        }, onFlyEnded);
    }

    private void SetWinTextAndPosition(ControlNode obj, AbstractNode cardBounds, double winAmount)
    {
        obj.FindById<BitmapTextNode>("card_number").TextRenderer.Text = winAmount.ToCommaSeparatedString();

        var cardBoundsPosition = cardBounds.TransformModel.WorldTransform.Position;
        var objCalc = obj.CalculateTransformModel().WorldTransform.Position;
        // Adding the world-space gap between the card bounds and the token to the token's local
        // position moves the token's origin onto the card's origin, and the rect midpoint then
        // centres it. Example: a card at (100,50) and a token at world (20,10) with local (5,5)
        // give a local position of (85,45) plus the midpoint.
        var diff = cardBoundsPosition - objCalc;
        var objPosition = obj.TransformModel.Position + diff + cardBounds.BoundingRect.GetMidpoint();
        obj.TransformModel.Position = objPosition;
    }

    protected override AbstractIntervalAction GetFlyAction(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
    {
        // The token is unhidden inside the sequence, after the delay, so it stays hidden while the
        // delay runs.
        return new SequenceInterval(
            new DelayAction((float)_config.MonsterBook.DelayBeforeWinFly),
            new FuncIntervalAction(() => flyObject.Hidden = false, true),
            flyObject.GetAnimation("appear"),
            base.GetFlyAction(flyObject, engineIndex, reelIndex, lineIndex)
        );
    }

    protected override Vector2D GetPosition(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
    {
        return flyObject.TransformModel.Position;
    }

    protected override float GetRotation(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
    {
        return 0;
    }
}
