/*
 * Base for bonuses that a full progress bar starts. It holds the bonus ids that the panel
 * component checks against a restored spin's mini-game id. InitializeData copies the game, the
 * resource and UI factories and the scene version out of the machine environment for subclasses to
 * use in Run. These protected fields stay null until InitializeData runs, which the panel
 * component calls from its own Initialize.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.PopupsComponents.Scatter;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Components.ProgressPanel
{
    internal abstract class ProgressBonus : ISlotBonus
    {
        protected readonly IEventAggregator EventAggregator;

        protected Game Game;
        protected IScatterGameRequestor MiniGameRequestor;
        protected IResourceFactory ResourceFactory;
        protected SlotUiControlFactory UiControlFactory;
        protected ContentSystem.Scenes.SceneVersion SceneVersion;

        protected ProgressBonus(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }

        /// <summary>
        /// Null until WithBonusId or WithIds is called, and the panel component calls Contains on
        /// it when the slot starts.
        /// </summary>
        public List<int> BonusIds { get; protected set; }

        public ISlotBonus WithBonusId(int id)
        {
            BonusIds = new List<int> {id};
            return this;
        }

        public ISlotBonus WithIds(List<int> ids)
        {
            // Stores the caller's list itself, so later edits to that list show up here.
            BonusIds = ids;
            return this;
        }

        public abstract Task<ProgressBonusResult> Run(SpinResult spinResult);

        public virtual void UnloadBonus()
        {
        }

        public virtual void InitializeData(MachineEnvironment machineEnvironment)
        {
            Game = machineEnvironment.Game;
            ResourceFactory = machineEnvironment.ResourceFactory;
            UiControlFactory = machineEnvironment.SlotUiControlFactory;
            SceneVersion = machineEnvironment.SlotParams.SceneVersion;
            
            MiniGameRequestor = new ScatterGameRequestor(machineEnvironment.DoScatterRequestAsync);
        }
    }
}
