namespace ObroTor
{
    /// <summary>
    /// One row of the top jackpots: time, name, money, the winner's rank and the jackpot type.
    /// </summary>
    public class TopJackpotElement : TextRowElement
    {
        public void CreateReference()
        {
            FindColumns("TextTime", "TextName", "TextMoney", "TextRank", "TextType");
        }

        public void SetInfo(string time, string name, string money, int rank, int type)
        {
            ShowColumns(time, name, money, rank.ToString(), type.ToString());
        }
    }
}
