/*
 * Names world-map pets; the only member is 0 and carries its own Value string.
 */
using Monosyne;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    public enum WorldMapPetName
    {
        [Value("WorldMapPetYetti")]
        WorldMapPetYeti = 0
    }
}
