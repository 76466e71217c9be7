/*
 * Creates the coin fly object for a reel cell, places it at that cell and turns it toward its
 * target. Creation is awaited through the UI control factory, the position comes from the reel
 * engine, and the angle is computed from transform models with FlyRotationAngleOffset added.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress {
    using System.Threading;
    using System.Threading.Tasks;
    using Core.BaseGame;
    using Core;
    using Monosyne;
    using Monosyne.Models;
    using Shared;
    using Resources;
    using Shared.Slot.SlotCommon;
    using TelmeRia.Shared.Slot.ReelEngineInfra;
    using ReelsEngine;

    /// <summary>
    /// Фабрика иконки движущейся в прогресс
    /// </summary>
    public class Slot237FlyProgressFactory : ISlot237FlyProgressFactory {
        private const float FlyRotationAngleOffset = 90f;
        protected readonly IReelEngine _reelEngine;
        protected readonly SlotUiControlFactory _slotUiControlFactory;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237FlyProgressFactory(
            IReelEngine reelEngine,
            SlotUiControlFactory slotUiControlFactory
        )
        {
            _reelEngine = reelEngine;
            _slotUiControlFactory = slotUiControlFactory;
        }

        /// <summary>
        /// Возвращает угол полета
        /// </summary>
        protected virtual float GetFlyObjectRotation(TransformModel flyObject, TransformModel origin, TransformModel target) {
            // The fly object's and the target's world positions are both brought into the origin
            // node's space through InvertTransformVector, so the direction vector (target minus
            // fly object) lies in one coordinate system. Its angle plus the 90 offset becomes the
            // rotation.
            var flyObjectInSceneCoords = origin.InvertTransformVector(flyObject.WorldTransform.Position);
            return (float)(origin.InvertTransformVector(target.WorldTransform.Position) - flyObjectInSceneCoords).CalculateToAngle() + FlyRotationAngleOffset;
        }

        /// <inheritdoc />
        public async Task<IFlyObjectControl> CreateAsync(IconIndex icon, TransformModel origin, TransformModel target, CancellationToken token) {
            var flyObject = await _slotUiControlFactory.CreateAndInitializeAsync<CoinsFlyObjectControl>(token);
            flyObject.ThrowCanceledIfNull();
            flyObject.SetPosition(_reelEngine.GetIconPositionOnReels(icon));
            // The transform model is calculated after SetPosition, so the angle is measured from
            // the cell position and not from the control's initial one.
            var flyObjectModel = flyObject.Node.CalculateTransformModel();
            flyObject.SetAngle(GetFlyObjectRotation(flyObjectModel, origin, target));
            return flyObject;
        }
    }
}
