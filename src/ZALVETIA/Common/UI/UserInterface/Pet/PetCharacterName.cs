/*
 * Names the pet characters; Yeti is 0, so it is the default.
 */
using Monosyne;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    public enum PetCharacterName
    {
        [Value("Yeti")]
        Yeti = 0,
        [Value("Tigress")]
        Tigress = 1
    }
}
