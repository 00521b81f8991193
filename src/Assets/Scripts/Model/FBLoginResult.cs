namespace Assets.Scripts.Model
{
    /// <summary>
    /// The Facebook sign-in answer that Connector.LoginByFb sends on to the portal.
    /// </summary>
    public class FBLoginResult
    {
        public string access_token;
        public string user_id;
    }
}
