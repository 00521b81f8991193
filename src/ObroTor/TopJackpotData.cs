/*
 * Holds one jackpot win for the list. The constructor sets every field except type, which stays 0
 * until a caller assigns it.
 */
namespace ObroTor
{
    /// <summary>
    /// One jackpot win of the top jackpot list.
    /// </summary>
    public class TopJackpotData
    {
        public int id;
        public string time;
        public long money;
        public string name;
        public int rank;
        public int type;

        public TopJackpotData(int id, string time, long money, string name, int rank)
        {
            this.id = id;
            this.time = time;
            this.money = money;
            this.name = name;
            this.rank = rank;
        }
    }
}
