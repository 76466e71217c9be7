using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    /// <summary>
    /// A jackpot mini game wheel. SpinAsync takes the sector the server gave (its node id, e.g. "grand" or
    /// "minor_1"): the wheel is reset, spun and stopped through the WheelContent state machine, then every
    /// other sector plays its lose state and the given one its win state.
    /// </summary>
    public abstract class JackpotWheel : UiControl
    {
        private readonly List<Action> _loseActions = new List<Action>();
        private Action _winAction;

        protected JackpotWheel(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected abstract ControlNode WheelContentSceneObject { get; }

        protected abstract string WheelStartStateName { get; }

        protected abstract string WheelEndStateName { get; }

        protected abstract string WheelInitStateName { get; }

        /// <summary>
        /// Calls InitializeSector for each sector of the wheel.
        /// </summary>
        protected abstract void InitializeWheelSectors(string jackpotName);

        protected void InitializeSector(string jackpotName, ContainerNode sector, Action lose, Action win)
        {
            if (sector.Id == jackpotName)
            {
                _winAction = win;
            }
            else
            {
                _loseActions.Add(lose);
            }
        }

        /// <summary>
        /// Fails when no sector of the wheel has the given id.
        /// </summary>
        public async Task SpinAsync(string jackpotName)
        {
            _winAction = null;
            _loseActions.Clear();
            InitializeWheelSectors(jackpotName);
            if (_winAction == null)
            {
                throw new ArgumentException($"The wheel has no sector '{jackpotName}'", nameof(jackpotName));
            }

            await WheelContentSceneObject.PostStateMachineEventAsync(WheelInitStateName);
            await WheelContentSceneObject.PostStateMachineEventAsync(WheelStartStateName);
            await WheelContentSceneObject.PostStateMachineEventAsync(WheelEndStateName);
            foreach (var lose in _loseActions)
            {
                lose();
            }
            _winAction();
        }
    }
}
