using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;

namespace TelmeRia.Shared.Slot.Anticipation
{
    /// <summary>
    /// Keeps the anticipation of the current spin; until the first update no reel anticipates.
    /// </summary>
    public class AnticipationProvider : IAnticipationProvider
    {
        private readonly IReelAnticipatorFactory _reelAnticipatorFactory;
        private AnticipationResult _result = new AnticipationResult(new IReelAnticipationResult[0]);

        public AnticipationProvider(IReelAnticipatorFactory reelAnticipatorFactory)
        {
            _reelAnticipatorFactory = reelAnticipatorFactory;
        }

        public void Update(AnticipationResult data)
        {
            _result = data;
        }

        /// <summary>
        /// The anticipator the factory makes for the reel's result; the reel must anticipate.
        /// </summary>
        public Task<IReelAnticipator> GetAnticipationAsync(int reelIndex, CancellationToken token)
        {
            return _reelAnticipatorFactory.CreateAsync(_result.GetReelResult(reelIndex), token);
        }

        public bool HasAnticipation(int reelIndex)
        {
            return _result.GetReelResult(reelIndex) != null;
        }

        public IReelAnticipationResult GetAnticipationResult(int reelIndex)
        {
            return _result.GetReelResult(reelIndex);
        }
    }
}
