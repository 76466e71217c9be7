/*
 * Runs a pick-one scatter bonus. On creation it records the row of every scatter icon on the
 * visible reels. On start it sends those rows and the list of pickable item indexes. After a pick
 * it turns the server's possible wins into a result message. That message names the picked index
 * and value, the remaining indexes and values, and gives the picked value as the total win.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot65;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Components;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using TelmeRia.Core.Environment;
using System.Collections.Generic;
using System;

namespace TelmeRia.Slot.Slot.Slot48
{
    class PickIconScatterGame : AdvancedTouchableScatterGame<Slot48ScatterPopup>
    {
        private readonly int _scatterIconsCount;

        public PickIconScatterGame(int scatterIconsCount, MachineEnvironment environment)
            : base(environment)
        {
            _scatterIconsCount = scatterIconsCount;
        }

        public override void Create(System.Collections.Generic.IReadOnlyList<System.Collections.Generic.List<int>> viewReels, int scatterId, IResourceFactory resourceFactory, string nameScene)
        {
            base.Create(viewReels, scatterId, resourceFactory, nameScene);

            // Rows are appended per reel in reel order, so two scatters on row 1 of different
            // reels add 1 twice. The reel number itself is not stored.
            foreach (var reel in viewReels)
            {
                for(int i = 0; i < reel.Count; i++)
                {
                    if (reel[i] == scatterId)
                    {
                        _rows.Add(i);
                    }
                }
            }
        }

        public override void Start()
        {
            var message = new RoundMessage();
            message.SetValue("rows", _rows);


            // Item indexes run from 0 to _scatterIconsCount − 1, for example 0, 1 and 2 for three
            // icons.
            message.SetValue("ItemIndexes", Enumerable.Range(0, _scatterIconsCount).ToList());
            message.Name = "Init";

            _queueExecuterMessager.Proceed(message);
        }

        protected override RoundMessage CreateMessageResult(ScatterResponse scatterResponse, int selection)
        {
            var resultMessage = new RoundMessage();
            var notSelectedIndexes = new List<int>();
            var possibleWins = new List<object>();
            var notSelectedValues = new List<float>();

            // Only the first _scatterIconsCount possible wins are read, and selection must be a
            // valid index into PossibleWins. Example: wins [5, 10, 20] with selection 1 give
            // SelectedValue 10, NotSelectedIndexes [0, 2] and NotSelectedValues [5, 20], and
            // TotalWin is also 10.
            for (int i = 0; i < _scatterIconsCount; i++)
            {
                possibleWins.Add(scatterResponse.PossibleWins[i]);

                if (i != selection)
                {
                    notSelectedIndexes.Add(i);
                    notSelectedValues.Add(scatterResponse.PossibleWins[i]);
                }
            }

            resultMessage.SetValue("SelectedIndex", selection);
            resultMessage.SetValue("SelectedValue", scatterResponse.PossibleWins[selection]);
            resultMessage.SetValue("NotSelectedIndexes", notSelectedIndexes);
            resultMessage.SetValue("NotSelectedValues", notSelectedValues);
            resultMessage.SetValue("TotalWin", scatterResponse.PossibleWins[selection]);

            resultMessage.AllValues = possibleWins;

            return resultMessage;
        }
    }
}
