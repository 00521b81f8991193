// Placeholder for ObroTor's Fishing2ApiConfig (issue 11), so that Connector.8.cs compiles before ObroTor is
// built; deleted when ObroTor/Fishing2ApiConfig.cs and Fishing2ApiConfig.2.cs are.
using System;
using System.Collections;
using CytaLor;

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
