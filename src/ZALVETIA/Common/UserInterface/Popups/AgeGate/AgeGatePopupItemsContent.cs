/*
 * Supplies the age reel's 100 entries, the "AGE" heading followed by "1" to "99", and shows at
 * most five of them at a time.
 */
using System.Linq;
using Slots.Common.Infra;

namespace ZALVETIA.Common.UserInterface.Popups.AgeGate
{
    public class AgeGatePopupItemsContent : AbstractScrollItemsContent
    {
        /// <summary>
        /// Index 0 is "AGE", so index n holds the age n.
        /// </summary>
        private static readonly string[] items =
            new[] { "AGE" }.Concat(Enumerable.Range(1, 99).Select(x => x.ToString())).ToArray();
        public const string AgeItem = "AGE";
        public override int MaxVisibleCount => 5;

        public AgeGatePopupItemsContent(string value) : base(items)
        {
            Initialize(items, value);
        }
    }
}
