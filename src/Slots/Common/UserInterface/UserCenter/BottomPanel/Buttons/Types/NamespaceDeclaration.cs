// UserCenterBonusButtonsUiControl imports Slots.Common.UserInterface.UserCenter.BottomPanel.Buttons.Types and
// uses no type of it; this declares the namespace so the import resolves.
namespace Slots.Common.UserInterface.UserCenter.BottomPanel.Buttons.Types
{
}
