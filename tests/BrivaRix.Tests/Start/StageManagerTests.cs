/*
 * Checks the order that StageManager.GoToAsync keeps, using two minimal stages. The stage being
 * left is cancelled, and a StageChangedEvent goes out once CurrentStage has moved. The new stage's
 * EnterAsync runs while it is already current.
 */
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.StagesBase;
using Xunit;
using ZALVETIA.Common.Model.Events;
using ZALVETIA.Common.Stages;

namespace BrivaRix.Tests.Start
{
    public class StageManagerTests
    {
        [Fact]
        public async Task MovingOnCancelsTheStageLeftAndTellsTheGameBeforeEnteringTheNext()
        {
            var events = new EventAggregator();
            var manager = new StageManager(events);
            var changes = new StageChanges(manager);
            events.AddListener(changes, true);
            var login = new Stage(manager);
            var lobby = new Stage(manager);

            await manager.GoToAsync(login);
            await manager.GoToAsync(lobby);

            Assert.Same(lobby, manager.CurrentStage);
            Assert.True(login.StageCancellationToken.IsCancellationRequested);
            Assert.False(lobby.StageCancellationToken.IsCancellationRequested);
            // Each event records the current stage at the time it is published, so seeing login
            // and then lobby means CurrentStage was set before each event.
            Assert.Equal(new IStage[] { login, lobby }, changes.Seen);
            Assert.True(login.EnteredAsCurrent && lobby.EnteredAsCurrent);
        }

        /// <summary>
        /// Records whether its holder already reported it as the current stage when EnterAsync ran.
        /// </summary>
        private sealed class Stage : StageBase
        {
            private readonly IStageHolder _holder;

            public Stage(IStageHolder holder) : base(null)
            {
                _holder = holder;
            }

            public bool EnteredAsCurrent { get; private set; }

            public override Task EnterAsync()
            {
                EnteredAsCurrent = _holder.CurrentStage == this;
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// On each StageChangedEvent it stores the holder's current stage, not anything carried by
        /// the event.
        /// </summary>
        private sealed class StageChanges : IListener<StageChangedEvent>
        {
            private readonly IStageHolder _holder;

            public StageChanges(IStageHolder holder)
            {
                _holder = holder;
            }

            public System.Collections.Generic.List<IStage> Seen { get; } = new System.Collections.Generic.List<IStage>();

            public void Handle(StageChangedEvent message) => Seen.Add(_holder.CurrentStage);
        }
    }
}
