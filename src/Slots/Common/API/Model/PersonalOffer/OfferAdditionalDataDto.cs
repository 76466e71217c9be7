/*
 * Holds a single mgapEnabled flag as extra data for an offer.
 */
namespace Slots.Common.API.Model.PersonalOffer
{
    public class OfferAdditionalDataDto
    {
        public bool mgapEnabled { get; set; }
    }
}
