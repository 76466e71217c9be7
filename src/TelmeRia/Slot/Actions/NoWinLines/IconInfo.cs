/*
 * Internal record of an icon id with its reel, row and ordinal number.
 */
namespace TelmeRia.Slot.Actions.NoWinLines
{
    internal struct IconInfo
    {
        public int IconId;
        public int ReelId;
        public int RowId;
        public int OrdinalNumber;
    }
}
