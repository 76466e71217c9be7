/*
 * Disposable slot game contract covering the game id, an active flag, its scene node, loading
 * progress, balance, bet feature manager, footer, initial orientation and state data. It also
 * declares asynchronous initialization and closing.
 */
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.SlotGame.Balance;
using TelmeRia.Shared.SlotGame.Loading;
using Monosyne.Scene.V3;
using Slots.Common.Contracts.Models;
using Slots.Common.Machines;
using Slots.Common.Screen;
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.SlotGame
{
    public interface ISlotGame: IDisposable
    {
        int GameId { get; }
        /// <summary>
        /// Active is the only settable property here.
        /// </summary>
        bool Active { get; set; }
        AbstractNode GameNode { get; }
        ISlotLoading Loading { get; }
        ISlotBalance Balance { get; }
        GameFeatureManager BetManager { get; }
        IFooter Footer { get; }
        GameOrientation InitialOrientation { get; }
        ISlotGameStateDataProvider SlotData { get; }

        Task InitializeAsync(CancellationToken token);
        void Close();

        /// <summary>
        /// Its obsolete attribute states new implementations always return null, so callers must
        /// handle a null result.
        /// </summary>
        [Obsolete("New implementation will always return null")]
        Task<MinigameStartParams> TryRestoreBonusGame();
    }
}
