namespace ObroTor
{
    /// <summary>
    /// One row of the top wins: rank, name and prize.
    /// </summary>
    public class TopWinElement : TextRowElement
    {
        public void CreateReference()
        {
            FindColumns("TextRank", "TextName", "TextMoney");
        }

        public void SetInfo(string rank, string name, string money)
        {
            ShowColumns(rank, name, money);
        }
    }
}
