/*
 * Holds one player's Tien Len outcome: result kind, money and win type.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.TienLenMienNam
{
    public class TienLenResult
    {
        public long AccountId { get; set; }
        public string Username { get; set; }
        public ResultFamily ResultFamily { get; set; }
        public long Money { get; set; }
        /// <summary>
        /// Cards left in hand, kept as integer card codes.
        /// </summary>
        public List<int> BaiThoi { get; set; }
        public ToiTrangType WinType { get; set; }
    }
}
