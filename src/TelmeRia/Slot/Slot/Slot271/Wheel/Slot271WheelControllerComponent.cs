/*
 * Reuses the slot 248 train controller component for a wheel. Carriage nodes become sectors, and
 * the controller is a Slot271WheelController placed by marker Y positions read from the slot
 * scene. Roll-out and roll start go straight to that controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot248.Train;
using TelmeRia.Slot.Slot.Slot270;
using TelmeRia.Shared.Slot.SlotCommon.Slot248;
using ContentSystem.Scenes;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot271.Wheel
{
    public class Slot271WheelControllerComponent : Slot248TrainControllerComponent
    {
        public Slot271WheelControllerComponent(ITrainCarriages trainCarriages, ITrainPrizes trainPrizes, ITrainSound trainSound,
            ISlotSceneProvider sceneProvider) : base(trainCarriages, trainPrizes, trainSound, sceneProvider)
        {
        }

        /// <summary>
        /// Each carriage node is wrapped as a wheel sector.
        /// </summary>
        protected override Carriage GetCarriage(AbstractNode car, IReadOnlyList<WheelPrizeView> prizeView)
        {
            return new Sector(car, prizeView);
        }

        /// <summary>
        /// Scene nodes "train", "stop_position", "offscreen_position" and "initial_position" must
        /// all exist; only their Y coordinates are used.
        /// </summary>
        protected override TrainController GetController()
        {
            var train = _sceneProvider.SlotScene.FindById<AbstractNode>("train");
            var stopPosition = GetPositionY("stop_position");
            var offscreenPosition = GetPositionY("offscreen_position");
            var initialPosition = GetPositionY("initial_position");

            // All prizes are passed, and ToList copies the carriages into a new list, so later
            // changes to _cars don't reach this controller. The positions go in as initial, stop,
            // offscreen, not in the order they were read.
            return new Slot271WheelController(_sceneProvider.GameScene.GetFramePulse(), _trainPrizes.AllPrizes, new CarriageHead(train), _cars.ToList<ICarriage>(),
                initialPosition, stopPosition, offscreenPosition, _trainSound);
        }

        private float GetPositionY(string id)
        {
            // X and Z of the markers play no part; a marker at Y 120 gives 120 whatever its other
            // coordinates.
            return _sceneProvider.SlotScene.FindById<AbstractNode>(id).TransformModel.Position.Y;
        }

        /// <summary>
        /// Delegates straight to the controller, bypassing any base roll-out behaviour.
        /// </summary>
        public override void RollOut()
        {
            _trainController.RollOut();
        }

        public override Task RollStartAsync(CancellationToken token)
        {
            // Returns the controller's task directly; the token goes to it unchanged.
            return _trainController.RollStartAsync(token);
        }
    }
}
