/*
 * Loads the fish game's startup data. The GameManager alpha flag selects the version code and
 * server, the portal account is copied into MainPlayerInfo, and the URL config is requested while
 * a loading screen is shown. When the config arrives it is stored, and two further requests fetch
 * game data and user info. Their callbacks store the game data and the gem balance, and errors
 * become command popups.
 */
using UnityEngine;

namespace CytaLor
{
public class GetGameData : MonoBehaviour
{
	#region MonoBehaviour

	void Start()
	{
        if (BDontDestroySingleton<GameManager>.Instance.IsUseAlphaConfig) {
			// The two branches differ only in version code and server; both take the config URL
			// from GameManager.
			Config.Version_code = 10;
			GetAipUrlServer._instance.SetServer(SERVER_CONNECT.ALPHA);
			Config.CONFIG_URL = BDontDestroySingleton<GameManager>.Instance.FishConfigUrl;
		} else {
			Config.Version_code = 11;
			GetAipUrlServer._instance.SetServer(SERVER_CONNECT.NORMELOR);
			Config.CONFIG_URL = BDontDestroySingleton<GameManager>.Instance.FishConfigUrl;
		}
		// The fish game plays as the portal's logged-in account.
		AccountModel account = BDontDestroySingleton<GameManager>.Instance.AccountInfo;
		MainPlayerInfo._instance.id = account.AccountID;
		MainPlayerInfo._instance.username = account.UserName;
		MainPlayerInfo._instance.nickname = account.NickName;
		// GetConfigFail is passed to the loading screen as its failure action.
		ScreenManager.getInst().ShowLoadingScreen(GetConfigFail);
		BDontDestroySingleton<GameManager>.Instance.Connector.GetUrlAPI((responseData) => {
			BDontDestroySingleton<GameManager>.Instance.HideLoading();
			// On a timeout or a non-zero error code the callback only logs and returns; it does
			// not call GetConfigFail.
			if (responseData.isTimeOut)
			{
				AppUtils.DebugLog("NETWORK_ERROR");
				return;
			}
			if (responseData.errorCode != 0)
			{
				AppUtils.DebugLog("CONTENT_NOT_DOWNLOAD");
				return;
			}
			try
			{
				// A parse failure goes to GetConfigFail, which shows a LOGIN_ERROR command popup
				// whose OK reloads the login scene.
				APIUrlConfig urlConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<APIUrlConfig>(responseData.data);
                Debug.Log(responseData.data);
				FishHunterApiConfig.Instance.apiUrlConfig = urlConfig;
				// Both requests start without waiting for each other, so their callbacks can
				// arrive in either order. Each callback hides the loading screen.
				BDontDestroySingleton<GameManager>.Instance.Connector.GetGameData(CallBackGetGameData);
				BDontDestroySingleton<GameManager>.Instance.Connector.GetUserInfor(CallBackUserInfo);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message);
				GetConfigFail();
			}
		});
	}
	public void GetConfigFail(){
		ScreenManager.getInst().HiddenLoadingScreen();
		ScreenManager.getInst().ShowCommandPopup ("NOT_CONNECT_AUTHEN_SERVER",COMMAND_SERVER.LOGIN_ERROR);
	}
	#endregion

	private void CallBackGetGameData(ResponseData responseData)
	{
		ScreenManager.getInst().HiddenLoadingScreen();
		// When the helper reports an error, the result is dropped. The GET_GAME_DATA_FAIL code
		// given to it is the one CommandPopup maps to getGameData.GetDataFail.
		if (!AppUtils.CheckErrorFromServerAPI(responseData,COMMAND_SERVER.GET_GAME_DATA_FAIL))
		{
			return;
		}
		GameData gameData = Newtonsoft.Json.JsonConvert.DeserializeObject<GameData>(responseData.data);
		FishHunterApiConfig.Instance.gameData = gameData;
	}

	private void CallBackUserInfoWebGl(string content)
	{
		try
		{
			UserAuthDetail objResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<UserAuthDetail>(content);
			if (objResponse.error == 0)
			{
				MainPlayerInfo._instance.SetGemBalance(objResponse.GemBalance);
			}


		}
		catch (System.Exception e)
		{
			AppUtils.DebugLog(e.ToString());
			ScreenManager.getInst().ShowCommandPopup("ERROR_CONNECT_SERVER_LOGIC", COMMAND_SERVER.GET_GAME_DATA_FAIL);
		}
    }
    private void CallBackUserInfo(ResponseData responseData)
    {
		ScreenManager.getInst().HiddenLoadingScreen();
		if (!AppUtils.CheckErrorFromServerAPI(responseData,COMMAND_SERVER.GET_GAME_DATA_FAIL))
		{
			return;
		}

		try
		{
			UserAuthDetail objResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<UserAuthDetail>(responseData.data);
			// The gem balance changes only when error is 0. Unparsable data shows a
			// GET_GAME_DATA_FAIL popup instead.
			if (objResponse.error == 0)
			{
				MainPlayerInfo._instance.SetGemBalance(objResponse.GemBalance);
			}

			
		}
		catch (System.Exception e)
		{
			AppUtils.DebugLog(e.ToString());
			ScreenManager.getInst().ShowCommandPopup("ERROR_CONNECT_SERVER_LOGIC", COMMAND_SERVER.GET_GAME_DATA_FAIL);
		}
    }

    public void SetVolume()
    {
		// A stored value of 0 turns the sound on; any other value turns it off. Music follows the
		// same rule.
		if (EncryptedPlayerPrefs.GetInt(Config.GetInstance().KEY_SOUND) == 0)
		{
			AudioManager.getInst().TurnOnEffectAudio();
		}
		else
		{
			AudioManager.getInst().TurnOffEffectAudio();
		}
		if (EncryptedPlayerPrefs.GetInt(Config.GetInstance().KEY_MUSIC) == 0)
		{
			AudioManager.getInst().TurnOnBackgroundAudio();
		}
		else
		{
			AudioManager.getInst().TurnOffBackgroundAudio();
		}
    }
	public void GetDataFail(){
		
	}
}
}
