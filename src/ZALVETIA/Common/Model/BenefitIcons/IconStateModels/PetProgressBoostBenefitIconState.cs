/*
 * Pet progress boost icon state holding a double boost value and a TimeSpan duration; Accept calls
 * the matching visitor overload.
 */
using System;

namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public class PetProgressBoostBenefitIconState : BenefitIconStateBase
    {
        public double Value { get; set; }
        public TimeSpan Duration { get; set; }

        public override void Accept(IBenefitIconsStateVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
