/*
 * Delegates to the repository's parameterless Clear, which detaches and disposes every tracked
 * character control and then empties the lookup by feature id.
 */
namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterCleaner
    {
        private readonly Slot276CharacterRepository _characterRepository;

        public Slot276CharacterCleaner(Slot276CharacterRepository characterRepository)
        {
            _characterRepository = characterRepository;
        }

        public void Clean()
        {
            _characterRepository.Clear();
        }
    }
}
