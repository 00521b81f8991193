namespace ObroTor
{
    /// <summary>
    /// One row of the game history: time, room, amount and description.
    /// </summary>
    public class HistoryGameElement : TextRowElement
    {
        public void CreateReference()
        {
            FindColumns("TextTime", "TextRoom", "TextAmount", "TextDescription");
        }

        public void SetInfo(string time, string room, string amount, string description)
        {
            ShowColumns(time, room, amount, description);
        }
    }
}
