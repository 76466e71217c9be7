/*
 * Installs Slot80IconDrawOrderComparer as the icon render object's draw order comparer. The
 * context kept in Load is read in Initialize, so Load must run first.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.SlotCommon;

    internal class Slot80IconComparerComponent : SlotComponent
    {
        private LoadContext _context;
        
        public override void Load(LoadContext context)
        {
            _context = context;
        }

        public override void Initialize()
        {
            _context.GameEnvironment.IconRenderObject.IconDrawOrderComparer = new Slot80IconDrawOrderComparer();
        }
    }
}
