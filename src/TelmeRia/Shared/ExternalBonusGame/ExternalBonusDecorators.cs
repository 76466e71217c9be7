/*
 * All four values equal their member names; the two written with nameof stay in step if the member
 * is renamed.
 */
namespace TelmeRia.Shared.ExternalBonusGame
{
    public static class ExternalBonusDecorators
    {
        public const string Base = "Base";

        public const string FooterBlock = "FooterBlock";

        public const string ResetState = nameof(ResetState);

        public const string Recovery = nameof(Recovery);
    }
}
