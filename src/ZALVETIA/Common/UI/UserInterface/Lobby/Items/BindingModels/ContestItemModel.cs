using System;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
    /// <summary>
    /// Lobby item for a contest: its machines (the logo game first), time left, the player's rank
    /// and the contest's details, with the factory of the icons its machines are shown on.
    /// </summary>
    public class ContestItemModel : LobbyItemModel
    {
        public ContestItemModel(int subContestId, SlotModel[] machines, long ttf, int rank, long duration, string name,
            double jackpot, bool passedEligibilityThreshold, Func<LobbyIconDownloadingUiControl> iconFactory)
        {
            SubContestId = subContestId;
            Machines = machines;
            Ttf = ttf;
            Rank = rank;
            Duration = duration;
            Name = name;
            Jackpot = jackpot;
            PassedEligibilityThreshold = passedEligibilityThreshold;
            IconFactory = iconFactory;
        }

        public int SubContestId { get; }

        public SlotModel[] Machines { get; }

        /// <summary>
        /// Time left until the contest finishes.
        /// </summary>
        public long Ttf { get; }

        public int Rank { get; }

        public long Duration { get; }

        public string Name { get; }

        public double Jackpot { get; }

        public bool PassedEligibilityThreshold { get; }

        public Func<LobbyIconDownloadingUiControl> IconFactory { get; }
    }
}
