/*
 * Describes Slot261's reel layout for the graphics side: a 5×4 grid, scene and footer variants,
 * and the icon ids in each special category. The two factory overrides choose the resource naming
 * convention and build the icon enumerator from the grid size and super-symbol list set in the
 * constructor.
 */
using System.Linq;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot261
{
    internal class Slot261GraphicsSlotParams : SymbolIconsSlotParams
    {
        public Slot261GraphicsSlotParams()
        {
            ReelCount = 5;
            LineCount = 4;
            SceneVersion = ContentSystem.Scenes.SceneVersion.V2;
            FooterType = FooterType.Type2;

            ScatterIcons.Add(new ReelsEngine.IconDescr(1, 1));
            BonusIcons.Add(new ReelsEngine.IconDescr(1, 1));
            // Enumerable.Range(7, 4) yields ids 7, 8, 9 and 10.
            LowIcons.AddRange(Enumerable.Range(7, 4));
            WildIcons.Add(new ReelsEngine.IconDescr(2, 1));
            SuperSymbols.Add(new ReelsEngine.Symbol(3, 4, 1));
        }

        public override IResourceNameConvention CreateResourceConvention() =>
            new SeparatedResourceNameConvention();

        /// <summary>
        /// Reads ReelCount, LineCount and SuperSymbols as set in the constructor, so a change there
        /// changes the enumerator too.
        /// </summary>
        public override ReelsEngine.IIconEnumerator CreateIconEnumerator() =>
            new ReelsEngine.SymbolEnumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc);
    }
}
