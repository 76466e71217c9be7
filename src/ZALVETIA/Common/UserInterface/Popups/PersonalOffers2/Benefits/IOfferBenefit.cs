namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    /// <summary>
    /// A benefit an offer grants; the benefits provider keeps at most one of each type and tells
    /// the listeners of that type.
    /// </summary>
    public interface IOfferBenefit
    {
    }
}
