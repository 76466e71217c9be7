/*
 * Declares no members, so an instance holds no fields.
 */
namespace Slots.Common.API.Model.Bonus.NewBonusDto
{
    public class BombStrikeBonusDto
    {
    }
}
