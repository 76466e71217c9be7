/*
 * Data object that carries a list of integer item ids for a chest.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZALVETIA.Common.Model.AlwaysWinMachine.Models
{
    public class AwmChestItemsDto
    {
        public IList<int> ItemsIds { get; set; }
    }
}
