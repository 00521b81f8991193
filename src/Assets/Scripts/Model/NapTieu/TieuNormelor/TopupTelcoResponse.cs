namespace Assets.Scripts.Model.NapTieu.TieuNormelor
{
    /// <summary>
    /// The answer to a phone credit top-up (Connector.TopupTelco): zero or above is accepted.
    /// </summary>
    public class TopupTelcoResponse
    {
        public int ResponseStatus;
    }
}
