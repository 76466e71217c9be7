/*
 * Derives the state and condition names for one character by prefixing its name; for "Cleo" that
 * gives BeginCleo, Cleo, EndCleo, IsBeginCleo and IsCleo.
 */
namespace TelmeRia.Slot.Slot.Slot276.StateMachine
{
    public class Slot276CharacterNameConvention : ISlot276CharacterNameConvention
    {
        public string BeginCharacterState { get; }
        public string CharacterState { get; }
        public string EndCharacterState { get; }
        public string IsBeginCharacter { get; }
        public string IsCharacter { get; }
        public string IsExtraWinMultipleFeature => "IsFeatureSpinOrFreeSpinStart";

        public Slot276CharacterNameConvention(string characterName)
        {
            BeginCharacterState = "Begin" + characterName;
            // A null name becomes an empty string here, while the concatenations around it yield
            // just their prefixes, such as "Begin".
            CharacterState = characterName ?? "";
            EndCharacterState = "End" + characterName;
            IsBeginCharacter = "IsBegin" + characterName;
            IsCharacter = "Is" + characterName;
        }
    }
}
