using System.Collections.ObjectModel;
using ZALVETIA.Common.UI.Model.UserCenter;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.API.Model.Challenges;
using Slots.Common.FeatureChecker;
using Slots.Common.Infinity;
using Slots.Common.RemoteResource.Assets.Model;

namespace ZALVETIA.Common.Managers.Challenges.BoardGames
{
    /// <summary>
    /// One implementation per board game; its values select the API game type, the feature flag,
    /// the tab, the assets and the error stream id.
    /// </summary>
    public interface IBoardGameFeaturedConfig
    {
        /// <summary>
        /// Game type which will be used as API identificator
        /// </summary>
        InfinityChallengeGameType GameType { get; }
        /// <summary>
        /// Feature which should be enabled on server side
        /// </summary>
        FeatureType FeatureType { get; }
        /// <summary>
        /// Id of the Challenge type
        /// </summary>
        UserCenterTabButtonType TabButtonType { get; }
        /// <summary>
        /// Type of the assets which should be loaded from the server
        /// </summary>
        RemoteAssetsType RemoteAssetsType { get; }
        /// <summary>
        /// Type of the common infinity assets which should be loaded from the server
        /// </summary> 
        RemoteAssetsType InfinityCommonAssets { get; }
        /// <summary>
        /// Challenges group with challenge data
        /// </summary>
        ChallengesGroup ChallengesGroup { get; }
        /// <summary>
        /// Name of the animation which should be used in indicator as a background image
        /// </summary>
        string ChallengeName { get; }
        /// <summary>
        /// Name of the animation which should be used in lobby preview screen as a background image
        /// </summary>
        string DynamicBackgroundName { get; }
        /// <summary>
        /// Name of the animation which should be used in Intro screen as a logo image
        /// </summary>        
        string LogoName { get; }
        /// <summary>
        /// Id which should be sent to stream when Error is occured
        /// </summary>        
        GameErrorsEventType EventStreamErrorType { get; }
        /// <summary>
        /// Collection of the Board Game types
        /// </summary>        
        ReadOnlyCollection<InfinityChallengeBoardType> BoardTypesCollection { get; }
    }
}
