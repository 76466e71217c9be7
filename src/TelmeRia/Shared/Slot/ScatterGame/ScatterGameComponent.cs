using System.Collections.Generic;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// Scatter game played in the component's scene: the game is made with the scatter icon and the
    /// machine's scatter scene, the pick is sent to the server and its result shown; when the game ends
    /// the reels go on.
    /// </summary>
    public abstract class ScatterGameComponent : BaseScatterGameComponent
    {
        protected ScatterGameComponent(ScatterType scatterType) : base(scatterType)
        {
        }

        protected override void OnStartScatter(List<List<int>> viewReels)
        {
            _scatterGame = CreateScatterGame(_scatterType);
            _scatterGame.Create(viewReels, _scatterType.IconId, _resourceFactory, _slotParams.ResourceConvention.ScatterSceneName);
            _scatterGame.OnSelectionScatter += OnSelectionScatter;
            _scatterGame.ScatterGameEnded += OnScatterGameEnded;
            Scene.AddChild(_scatterGame.Scene);
            _scatterGame.Start();
        }

        /// <summary>
        /// One pick a game: later picks while the request is pending are not sent.
        /// </summary>
        protected override async void OnSelectionScatter(int selection)
        {
            _scatterGame.OnSelectionScatter -= OnSelectionScatter;
            ScatterResponse response = await DoScatterGameRequestAsync(selection);
            // No answer shows no result, so the game ends here.
            if (response == null)
            {
                OnScatterGameEnded();
                return;
            }
            _scatterGame.ShowResults(response, selection);
        }

        protected virtual void OnScatterGameEnded()
        {
            _scatterGame.ScatterGameEnded -= OnScatterGameEnded;
            _scatterGame.Dispose();
            Resume();
        }
    }
}
