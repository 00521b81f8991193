namespace Assets.Scripts.Model
{
    /// <summary>
    /// The answer's text, as the top-up confirmation reads it.
    /// </summary>
    public partial class ResponseModel
    {
        public string text;
    }
}
