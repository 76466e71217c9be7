using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.Navigation;
using Slots.Common.Scene.Components;
using Slots.Common.StagesBase;

namespace BrivaRix.Tests.Popups
{
    /// <summary>
    /// A stage whose screen shows popups on a game's component manager, and the frames that run it.
    /// </summary>
    internal class PopupStage : IStage, IStageHolder
    {
        public PopupStage() => Screen = new ViewContextV3Base(Game.ComponentManager, new NavigationStackService());
        public SlotsGame Game { get; } = new SlotsGame();
        public CancellationToken StageCancellationToken => CancellationToken.None;
        public IViewContext Screen { get; }
        public IStage CurrentStage => this;

        /// <summary>Runs frames until the popup of type T is shown, and returns it.</summary>
        public async Task<T> Shown<T>() where T : class
        {
            T popup = null;
            for (var i = 0; i < 100 && popup == null; i++)
            {
                await Frame();
                popup = Game.Children.OfType<T>().FirstOrDefault();
            }
            return popup;
        }

        public async Task RunUntil(Func<bool> done)
        {
            for (var i = 0; i < 100 && !done(); i++)
                await Frame();
        }

        private Task Frame()
        {
            Game.Tick(TimeSpan.FromMilliseconds(50));
            return Task.Delay(1);
        }
    }
}
