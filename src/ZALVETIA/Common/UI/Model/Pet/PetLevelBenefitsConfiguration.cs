/*
 * Plain data shapes for pet level benefits. A configuration holds, for each benefit type, a list
 * of level and amount pairs; a separate type pairs an amount with a club level.
 */
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.Model.Pet
{
	public class PetLevelBenefitsConfiguration
	{
		public IList<PetLevelBenefitsConfigItem> LevelsBenefits { get; set; }
	}

	public class PetLevelBenefitsConfigItem
	{
		public string BenefitType { get; set; }
		public IList<PetLevelBenefit> Benefits { get; set; }
	}

	public class PetLevelBenefit
	{
		public int Level { get; set; }
		/// <summary>
		/// The amount is kept as text, not as a number.
		/// </summary>
		public string BenefitAmount { get; set; }
	}

    public class TreatPointBenefitInfo
    {
        public int Amount { get; set; }
        public int ClubLevel { get; set; }
    }
}
