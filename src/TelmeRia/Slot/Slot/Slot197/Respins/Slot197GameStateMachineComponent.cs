/*
 * Acts as the spin requestor for the respin game state machine and rewrites each received response
 * in place before UpdateOnResponseReceived is called. Cells holding icon 15 get a random id from
 * IceCreamIconIds. Each reel's dynamic icons are then paired with destination cells on that reel,
 * and the reel is rewritten. All the pairs go out in one IconsReplaced message.
 * CreateGameStateMachine passes this component to the machine as its requestor, so the machine's
 * spin requests go through DoRequest.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using Slots.Common;
using System.Linq;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot197.Scoops;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Slot.Events.RespinEvents;
using Monosyne.Ext.Utils;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot197.Respins
{
    internal class Slot197GameStateMachineComponent : RespinMultiEngineGameStateMachineComponent
    {
        int ReelCount => MachineEnvironment.ReelConfig.ReelCount;
        int LineCount => MachineEnvironment.ReelConfig.LineCount;
        
        public Slot197GameStateMachineComponent() : base(-1)
        {
        }
        
        public override async Task<SpinResponse> DoRequest()
        {
        var result = await base.DoRequest();

        // A null result is returned untouched. Otherwise randomizing runs first, so
        // ReplaceFallenIcons sees the chosen ids, and UpdateOnResponseReceived gets the rewritten
        // response.
        if (result != null)
        {
            RandomizeIceCreamIcons(result.ViewReels);
            ReplaceFallenIcons(result);

            this.UpdateOnResponseReceived(result);
        }

            return result;
        }
        
        void RandomizeIceCreamIcons(List<List<int>> viewReels)
        {
            foreach (var reel in viewReels)
            {
                for (var i = 0; i < reel.Count; i++)
                {
                    if (reel[i] == 15)
                    {
                        reel[i] = Slot197Constants.IceCreamIconIds.RandomElement();
                    }
                }
            }
        }

        void ReplaceFallenIcons(SpinResponse response)
        {
            List<int> icecreams = response.GetDynamicIcons().Select(x => x.position).ToList();
            if (icecreams.IsNullOrEmpty())
            {
                return;
            }

            List<Slot197FallenIcon> fallenList = new List<Slot197FallenIcon>();

            for (int reel = 0; reel < ReelCount; reel++)
            {
                int lineNumber = 0;
                var baseReel = response.ViewReels[reel];
                List<Slot197FallenIcon> infoAboutFallen = new List<Slot197FallenIcon>();
                var icecreamsOnReel = icecreams.OrderBy(x => x).Where(x => x % ReelCount == reel).ToList();
                var stickyPositionsOnReel = response.StickyIndexes.Where(x => x % ReelCount == reel).ToList();

                foreach (int position in icecreamsOnReel)
                {
                    if (lineNumber < LineCount - 1)
                    {
                        lineNumber++;
                    }
                    while (lineNumber < LineCount - 1 && !stickyPositionsOnReel.Contains(lineNumber * ReelCount + reel))
                    {
                        lineNumber++;
                    }

                    var positionTo = lineNumber * ReelCount + reel;
                    // Keeps the destination cell's icon if it is in IceCreamIconIds, otherwise
                    // takes the icon at the source line.
                    var iconId = Slot197Constants.IceCreamIconIds.Contains(baseReel[lineNumber]) ? baseReel[lineNumber] : baseReel[position / ReelCount];
                    
                    infoAboutFallen.Add(new Slot197FallenIcon(iconId, position, positionTo));
                }

                foreach (var icon in infoAboutFallen)
                {
                    // Only sources whose icon differs are rewritten. The destination is set to 14
                    // only when CurrentResponse.ReSpinCount is above zero, which reads the
                    // component's current response rather than the one passed in.
                    if (baseReel[icon.PositionFrom / ReelCount] != icon.IconId)
                    {
                        baseReel[icon.PositionFrom / ReelCount] = icon.IconId;
                        if (CurrentResponse.ReSpinCount > 0)
                        {
                            baseReel[icon.PositionTo / ReelCount] = 14;
                        }
                    }
                }

                fallenList.AddRange(infoAboutFallen);
            }

            MachineEnvironment.EventAggregator.SendMessage(new Slot197Events.IconsReplaced(fallenList));
        }

        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = new Slot197GameStateMachine<SpinResponse>(_framePulse, this);
            _gameStateMachine.Initialize();
            _gameEnvironment.AbstractGameStateMachine = _gameStateMachine;
        }
    }
}
