/*
 * Enumerates pet asset names, with Pet as the zero default value.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    public enum PetAssetName
    {
        Pet = 0,
        PetGirl = 1,
        Default = 2,
        Holidays = 3
    }
}
