/*
 * Plain data holder for one top-win entry; the constructor sets rank, NickName and PrizeValue, and
 * AccountID stays 0 unless it is assigned afterwards.
 */
namespace CytaLor
{
    public class TopWinData
    {
        public TopWinData(int rank, string NickName, long PrizeValue)
        {
            this.rank = rank;
            this.NickName = NickName;
            this.PrizeValue = PrizeValue;
        }
        public int rank { get; set; }
        public long AccountID { get; set; }
        public string NickName{ get; set; }
        public long PrizeValue { get; set; }
    }
}
