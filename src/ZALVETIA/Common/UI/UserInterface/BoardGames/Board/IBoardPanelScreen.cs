/*
 * Board panel screen: a disposable content view whose result is InfinityChallengeBoardCloseParams.
 * InitializeAsync takes the screen parameters. The remaining members update skip mission cards,
 * the skip tooltip, and the buy-skip-card state and price, and expose the grand and board reward
 * holders.
 */
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.BoardGames.Board
{
	public interface IBoardPanelScreen: 
		IContentViewWithResult<InfinityChallengeBoardCloseParams>,
		IContentView,
		IDisposable
	{
		LinearLayoutGroupNode GrandRewardHolder { get; }
		LinearLayoutGroupNode BoardRewardHolder { get; }

		Task InitializeAsync(InfinityChallengeBoardPanelScreenParams initParams);
		void UpdateSkipMissionCardsCount(int cardsCount);
		void ShowSkipTooltip(bool show);
		void BuySkipCardRegularState();
		void BuySkipCardDefaultState();
		void BuySkipCardSaleState();
		void UpdateBuySkipCardPrice(double price);
	}
}
