// Stand-ins for pieces other areas build, so that Connector.8.cs and the fish game compile before them.
// Delete the Connector part when Connector.7.cs is built (its fish calls, copied here; issues 6, 8), and the
// ObroTor part when issue 11 builds ObroTor/Fishing2ApiConfig.cs and Fishing2ApiConfig.2.cs.
using System;
using System.Collections;
using CytaLor;

namespace Assets.Scripts.Server
{
    public partial class Connector
    {
        public void GetJackpotHistory(Action<CytaLor.ResponseData> callBack = null)
        {
            Hashtable parms = new Hashtable();
            RequestProcess(CytaLor.FishHunterApiConfig.Instance.apiUrlConfig.GET_JACKPOT_HISTORY, parms, true, callBack);
        }

        public void GetGameData(Action<ResponseData> callBack = null)
        {
            Hashtable parms = new Hashtable();
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_GAME_DATA_URL, parms, false, callBack);
        }

        public void GetIPServer(global::Common.Models.Message.SOURCEID clientType, SERVER_CONNECT serverConnect, Action<ResponseData> callBack = null)
        {
            Hashtable parms = new Hashtable();
            parms.Add("clientType", clientType);
            parms.Add("Server", serverConnect);
            RequestProcess(FishHunterApiConfig.Instance.apiUrlConfig.GET_IP_SERVER, parms, false, callBack);
        }

        public void GetUrlAPI(Action<ResponseData> callBack = null)
        {
            Hashtable parms = new Hashtable();
            parms.Add("Version", CytaLor.Config.Version_code);
            RequestProcess(CytaLor.Config.CONFIG_URL, parms, false, callBack);
        }
    }
}

namespace ObroTor
{
    /// <summary>Issue 11's Fishing2ApiConfig, with only the addresses Connector.8.cs reads.</summary>
    public class Fishing2ApiConfig
    {
        public static readonly Fishing2ApiConfig Instance = new Fishing2ApiConfig();
        public PendingApiUrls apiUrlConfig;
    }

    public class PendingApiUrls
    {
        public string GetGameDataUrl, GetServerLogicIp, GetUserPlayHistory, GetUserCashIn, GetUserCashOut, GetCaptCha, GetTopRankingUrl, GetTopInterestRanking, GetJackpotValue, ValidateCaptCha;
    }
}
