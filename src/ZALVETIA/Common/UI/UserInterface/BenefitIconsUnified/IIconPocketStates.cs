namespace ZALVETIA.Common.UI.UserInterface.BenefitIconsUnified
{
    /// <summary>
    /// A reward icon holder drawn either as a regular icon or tucked into a pocket.
    /// </summary>
    public interface IIconPocketStates
    {
        void SetPocketState();

        void SetRegularState();
    }
}
