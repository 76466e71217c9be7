/*
 * Pairs a list of BookPage entries with an integer currentPage value.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class BookItem
    {
        public int currentPage { get; set; }
        public List<BookPage> pages { get; set; }
    }
}
