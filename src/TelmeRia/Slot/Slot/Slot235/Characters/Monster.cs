/*
 * Describes one monster: id, stage, icon, name and the Dragon flag are fixed at construction
 * (Dragon defaults to false), while Defeated and Multiplier stay settable afterwards.
 */
namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    internal class Monster
    {
        public int Id { get; }
        public string Name { get; }
        public bool Dragon { get; }
        public int IconId { get; }
        public int StageId { get; }
        public bool Defeated { get; set; }
        public double Multiplier { get; set; }

        public Monster(int id, int stageId, int iconId, string name, bool dragon = false)
        {
            Id = id;
            Name = name;
            IconId = iconId;
            StageId = stageId;
            Dragon = dragon;
        }
    }
}
