using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    /// <summary>
    /// Handles storage and giving benefits
    /// </summary>
    public interface IBenefitsProvider
    {
        /// <summary>
        /// Listeners are keyed by the benefit type T, so removing one needs the same T and the same
        /// delegate.
        /// </summary>
        void AddBenefitListener<T>(Action<T> listener) where T : IOfferBenefit;
        void RemoveBenefitListener<T>(Action<T> listener) where T : IOfferBenefit;

        /// <summary>
        /// Checks whether <see cref="IOfferBenefitsContainer"/> has
        /// provided benefit <typeparamref name="T"/> or not
        /// </summary>
        /// <typeparam name="T">Type of the benefit</typeparam>
        /// <returns>
        /// Whether <see cref="IOfferBenefitsContainer"/> has provided benefit <typeparamref name="T"/> or not
        /// </returns>
        bool HasBenefit<T>() where T: IOfferBenefit;
        
        /// <summary>
        /// Returns matching benefit if the <see cref="IOfferBenefitsContainer"/> has it, null otherwise
        /// </summary>
        T GetBenefit<T>() where T: IOfferBenefit;
        
        /// <summary>
        /// Sets a <see cref="IOfferBenefitsContainer"/>'s benefit <typeparamref name="T"/>
        /// </summary>
        Task AddBenefitAsync<T>(T benefit) where T: IOfferBenefit;
        /// <summary>
        /// Removes the stored benefit of type T.
        /// </summary>
        void RemoveBenefit<T>() where T : IOfferBenefit;
    }
}
