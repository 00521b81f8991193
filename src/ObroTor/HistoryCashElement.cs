namespace ObroTor
{
    /// <summary>
    /// One row of the cash-in or cash-out history: time, amount, balance and description.
    /// </summary>
    public class HistoryCashElement : TextRowElement
    {
        public void CreateReference()
        {
            FindColumns("TextTime", "TextAmount", "TextBalance", "TextDescription");
        }

        public void SetInfo(string time, string amount, string balance, string description)
        {
            ShowColumns(time, amount, balance, description);
        }
    }
}
