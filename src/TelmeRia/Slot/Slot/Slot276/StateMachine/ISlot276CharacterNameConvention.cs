/*
 * Declares the string names of the begin, main and end character states and of their related
 * conditions.
 */
namespace TelmeRia.Slot.Slot.Slot276.StateMachine
{
	public interface ISlot276CharacterNameConvention
	{
		string BeginCharacterState { get; }
		string CharacterState { get; }
		string EndCharacterState { get; }
		string IsBeginCharacter { get; }
		string IsCharacter { get; }
		string IsExtraWinMultipleFeature { get; }
	}
}
