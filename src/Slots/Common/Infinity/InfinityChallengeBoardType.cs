/*
 * Board kinds without explicit values, numbered from 0 in declaration order: INFCH_ADOPT_LEVEL_1
 * is 0, and Regular, the last of 26 members, is 25. Inserting or reordering members changes the
 * numbers of those after the change.
 */
namespace Slots.Common.Infinity
{
    /// <summary>
    /// The boards of the infinity challenge games.
    /// </summary>
    public enum InfinityChallengeBoardType
    {
        INFCH_ADOPT_LEVEL_1,
        INFCH_ADOPT_LEVEL_1_RUNA,
        INFCH_ADOPT_LEVEL_2,
        INFCH_ADOPT_LEVEL_2_RUNA,
        INFCH_ADOPT_LEVEL_3,
        INFCH_ADOPT_LEVEL_3_RUNA,
        INFCH_OCTOPUS_BATTHROOM,
        INFCH_OCTOPUS_CABINET,
        INFCH_OCTOPUS_CABINET_RUNA,
        INFCH_OCTOPUS_KITCHEN,
        INFCH_OCTOPUS_KITCHEN_RUNA,
        INFCH_OCTOPUS_SALON,
        INFCH_OCTOPUS_SALON_RUNA,
        INFCH_PARK_LEVEL_1,
        INFCH_PARK_LEVEL_1_RUNA,
        INFCH_PARK_LEVEL_2,
        INFCH_PARK_LEVEL_2_RUNA,
        INFCH_PARK_LEVEL_3,
        INFCH_PARK_LEVEL_3_RUNA,
        INFCH_SIS_LEVEL_1,
        INFCH_SIS_LEVEL_1_RUNA,
        INFCH_SIS_LEVEL_2,
        INFCH_SIS_LEVEL_2_RUNA,
        INFCH_SIS_LEVEL_3,
        INFCH_SIS_LEVEL_3_RUNA,
        Regular
    }
}
