using Facebook.Unity;

/// <summary>The Facebook sign-in of the portal; the header logs it out with the account.</summary>
public class FacebookManager : BSingleton<FacebookManager>
{
    public void CallFBLogout()
    {
        FB.LogOut();
    }
}
