/*
 * Holds the addresses the client uses for server calls, hub connections and asset downloads, as
 * one flat set of string members. The constructor picks a setup by DomainType. Both setups pass
 * the GAME_SERVER_URL environment variable to SetToServer, which uses reflection to fill each
 * public string property with the base address plus that property's own name. Public fields fall
 * outside that reflection pass, so SetToServer sets four of them by hand and leaves the rest at
 * string.Empty. GameConfig builds an instance through this constructor and then appends a version
 * folder to AssetBundleUrl, so that field must already end with "/" when the constructor returns.
 */
using System;
using UnityEngine;
namespace Assets.Scripts.Config
{
    public class DomainConfig
    {
        /// <summary>
        /// Selects which setup method the constructor runs; both members lead to the same
        /// environment variable and so yield identical addresses.
        /// </summary>
        public enum DomainType
        {
            ALPHA = 0,
            PUBLIC = 1
        }

        /// <summary>
        /// A value outside the two named members, such as (DomainType)5, matches no case and no
        /// setup runs: the fields keep string.Empty and every property stays null. Field
        /// initializers run before this body, so they never overwrite what SetToServer assigns.
        /// </summary>
        public DomainConfig(DomainType type)
        {
            switch (type)
            {
                case DomainType.ALPHA:
                    SetToAlpha();
                    break;
                case DomainType.PUBLIC:
                    SetToPublic();
                    break;
            }
        }

        /// <summary>
        /// These are fields, not properties, so the reflection loop in SetToServer never reaches
        /// them. Only LogUrl, AssetBundleUrl, IapUrl and JsonConfigURL get explicit values there;
        /// PrefabsPath, AssetPrefabsNapPath, Fanpage and Email stay string.Empty.
        /// </summary>
        public string PrefabsPath = string.Empty;
        public string AssetPrefabsNapPath = string.Empty;
        public string LogUrl = string.Empty;
        public string Fanpage = string.Empty;
        public string Email = string.Empty;
        /// <summary>
        /// After SetToServer this ends with "/" because GameConfig appends a version folder
        /// straight onto it. With base S the result is "S/AssetBundleUrl/" + "1.0.12/".
        /// </summary>
        public string AssetBundleUrl = string.Empty;
        /// <summary>
        /// IapUrl also gets a trailing "/" in SetToServer, while LogUrl and JsonConfigURL do not.
        /// </summary>
        public string IapUrl = string.Empty;
        public string JsonConfigURL = string.Empty;
        
        /// <summary>
        /// Unlike the fields above, each public string property from here down starts as null.
        /// SetToServer sets it to the base address plus its exact name, so renaming a property
        /// changes the URL path it requests.
        /// </summary>
        public string EventContentUrl { get; set; }
        public string GetTipAndroidUrl { get; set; }
        public string GetPlusAndroidUrl { get; set; }
        public string GetTipIosUrl { get; set; }
        public string GetPlusIosUrl { get; set; }
        public string GetTipWpUrl { get; set; }
        public string GetPlusWpUrl { get; set; }
        public string UploadFileUrl { get; set; }
        public string RemoveFileUrl { get; set; }
        public string LoginFB { get; set; }
        public string LoginGoogle { get; set; }
        public string QuickPlayUrl { get; set; }
        public string GetCaptChaTieu { get; set; }
        /// <summary>
        /// This is the one string property the reflection loop skips by name, so it is still null
        /// after construction. Renaming it would take it out of that exclusion and give it a URL
        /// value like the others.
        /// </summary>
        public string AuthenCookieName { get; set; }
        
        // account
        public string BaseUrl { get; set; }
        public string ApiUrl { get; set; }
        public string LoginUrl { get; set; }
        public string GetCaptchaUrl { get; set; }
        public string GetCaptchaPortal { get; set; }
        public string GetUserProfileUrl { get; set; }
        public string GetAccountInfoUrl { get; set; }
        public string GetLeaderBoardUrl { get; set; }
        public string LogoutUrl { get; set; }

        public string ImageEventUrl { get; set; }
        public string ImageBombEventUrl { get; set; }
        public string ImageSupportEventUrl { get; set; }
        public string EventBombUrl { get; set; }
        public string GetListTelco { get; set; }

        public string RegisterUrl { get; set; }
        public string GetListJackpot { get; set; }
        public string GetListFishingJackpot { get; set; }

        public string DSDLUrl { get; set; }
        public string UpdateAccountUrl { get; set; }

        // NAP TIEU
        public string GetPriceList { get; set; }
        public string GetUserProfileByGameUrl { get; set; } // user pofile share all game
        public string GetCaptchaPaymentUrl { get; set; } // captcha share all game
        public string GetTranferPenCaptcha { get; set; }
        public string GetCardValueUrl { get; set; } // tra cuu the cao
        public string UpdateAvatar { get; set; }
        public string BuyItemUrl { get; set; }
        public string ConfirmBlockGame { get; set; }
        public string ResetPassword { get; set; }
        public string SendMailOtp { get; set; }
        public string TopupUrl { get; set; }// call nap the
        public string NewTopupUrl { get; set; }// call nap the moi
        public string CaptchaTopup { get; set; }//captcha nap the
        public string CheckAccountExist { get; set; }//Check Account Exist
        public string CheckAccountZdo { get; set; }//Check Account Exist
        public string CheckAccountPen { get; set; }//Check Account Exist
        public string TranferAccount { get; set; }// chuyen ditk
        public string GetProductList { get; set; }// get chiet khau
        public string GetListBank { get; set; }
        public string BankTopup { get; set; }

        public string GetTelcoExchange { get; set; }
        public string TopupTelco { get; set; }
        public string ConfirmTopupTelco { get; set; }
        public string ConfirmBuyItem { get; set; }
        public string TransferNormelorToCoin { get; set; }
        public string GetTransactionLogs { get; set; }
        public string GetTransactionDetail { get; set; }
        public string GetListGame { get; set; }
        public string GetAccountCaptcha { get; set; }
        public string ChangePassword { get; set; }
        public string TranferAccountConfirm { get; set; }
        public string TranferZdo { get; set; }
        public string TranferPen { get; set; }
        public string TranferZdoConfirm { get; set; }
        public string TranferPenConfirm { get; set; }
        public string TransferNormelorToGo { get; set; }

        //newtour
        public string GetTopDailyWinnersLuckyDice { get; set; }
        public string GetAccountHistoryLuckyDice { get; set; }

        public string GetStatisticalLuckyDice { get; set; }

        public string GetTopEventLuckyDice { get; set; }

        public string GetAccountHistoryHiLo { get; set; }


        public string GetBetDetails { get; set; }

        public string GetSessionBetDetails { get; set; }

        public string GetTopWinnersHiLo { get; set; }

        public string GetTopEventHiLo { get; set; }

        public string GetTopWinnersMiniPoker { get; set; }

        /// <summary>
        /// This and the next three properties get a second assignment in SetToServer that adds a
        /// trailing "/". Every other property ends without one.
        /// </summary>
        public string GetEventGoldenTicketMiniPoker { get; set; }

        public string GetEventResultTicketMiniPoker { get; set; }

        public string GetTicketChartMiniPoker { get; set; }

        /// <summary>
        /// The lower-case "p" in this name carries into the URL. The explicit assignment in
        /// SetToServer spells the path the same way, so both passes build the same segment.
        /// </summary>
        public string GetAccountTicketMinipoker { get; set; }

        public string GetAccountHistoryMiniPoker { get; set; }

        public string GetAccountJoker { get; set; }

        public string GetTopWinnerPhucSinh { get; set; }

        public string GetAccountHistoryPhucSinh { get; set; }

        public string GetTopAccountLuckyWild { get; set; }

        public string GetHistoryLuckyWild { get; set; }

        public string GetAccountHistoryCrabFish { get; set; }

        public string GetTopDailyWinnersCrabFish { get; set; }

        public string GetEventRankCrabFish { get; set; }




        // Vip info

        public string CheckVipCode { get; set; }

        public string UseGiftCode { get; set; }

        public string UpdateVipInfo { get; set; }

        public string VipCodeSendSMS { get; set; }

        public string ActiveVipCode { get; set; }

        public string GetVipCodeInfo { get; set; }

        public string DeductPoint { get; set; }

        public string GetVipInfo { get; set; }

        //xacthuc so dien thoai

        public string ConfirmMobile { get; set; }
        public string SendMailConfirm { get; set; }
        public string CheckOTP { get; set; }

        public string UpdateMobile { get; set; }
        public string UpdateEmail { get; set; }

        public string SMSPlusCreateService { get; set; }
        public string SMSPlusCancelService { get; set; }
        public string SMSPlusUpdateService { get; set; }
        public string GetAccountSMSPlusInfo { get; set; }
        public string SMSPlusUpdate { get; set; }
        public string GetStockAccount { get; set; }
        public string GetSMSInfo { get; set; }
        public string ChangeMobile { get; set; }
        public string ConfirmCancelMobile { get; set; }

        public string LockNormelor { get; set; }
        public string UnLockNormelor { get; set; }

        //hub
        public string BaCayHubUrl { get; set; }
        public string BaiCaoHubUrl { get; set; }
        public string TlmnHubUrl { get; set; }
        /// <summary>
        /// The lower-case start of this name carries into its URL segment, because the segment is
        /// the property name exactly as declared.
        /// </summary>
        public string crabfishv2HubUrl { get; set; }
        public string MauBinhHubUrl { get; set; }
        public string SamLocHubUrl { get; set; }
        public string PokerHubUrl { get; set; }
        public string PokerHub10KUrl { get; set; }
        public string ChatHubUrl { get; set; }
        public string MiniGameHubUrl { get; set; }
        public string OttHubUrl { get; set; }
        public string LuckyWildHubUrl { get; set; }
        public string TlmnSoloHubUrl { get; set; }
        public string SamLocSoloHubUrl { get; set; }
        public string XocXocHubUrl { get; set; }
        public string LiengHubUrl { get; set; }
        public string XiToHubUrl { get; set; }
        public string TalaHubUrl { get; set; }
        public string TalaSoloHubUrl { get; set; }
        public string SamTruyenHubUrl { get; set; }

        //kho bau song trai
        public string ST_GetAccountHistory { get; set; }
        public string ST_Statistic_Jackpot { get; set; }
        public string ST_Statistic_KhoBau_Khac { get; set; }
        public string ST_Notify_Jackpot { get; set; }
        public string ST_Notify_Bigwin { get; set; }
        public string ST_LogNotify_GetAPI { get; set; }
        public string ST_LogNotifyJack_GetAPI { get; set; }

        //Olympia
        public string OlympiaHubUrl { get; set; }
        public string OLP_GetAccountHistory { get; set; }
        public string OLP_Statistic_Jackpot { get; set; }
        public string OLP_Statistic_KhoBau_Khac { get; set; }

        //Vuong Quoc Normelor

        public string VuongQuocNormelorHubUrl { get; set; }
        /// <summary>
        /// VQR_GetUserProfileByGameUrl resolves to "S/VQR_GetUserProfileByGameUrl", a different
        /// path from GetUserProfileByGameUrl, even though the names share a suffix.
        /// </summary>
        public string VQR_GetUserProfileByGameUrl { get; set; }
        public string VQR_GetHistoryJacPot { get; set; }
        public string VQR_GetHistoryBigWin { get; set; }
        public string VQR_GetJackPotAll { get; set; }
        public string VQR_Notify_Bigwin { get; set; }

        //Vuong Quoc Normelor New

        public string VQRNewHubUrl { get; set; }
        public string VQRNew_GetUserProfileByGameUrl { get; set; }
        public string VQRNew_GetHistoryJacPot { get; set; }
        public string VQRNew_GetHistoryBigWin { get; set; }
        public string VQRNew_GetJackPotAll { get; set; }
        public string VQRNew_Notify_Bigwin { get; set; }

        //Ocean

        public string OceanHubUrl { get; set; }
        public string Ocean_GetUserProfileByGameUrl { get; set; }
        public string Ocean_GetHistoryJacPot { get; set; }
        public string Ocean_GetHistoryBigWin { get; set; }
        public string Ocean_GetJackPotAll { get; set; }
        public string Ocean_Notify_Bigwin { get; set; }

        //Ocean Old
        public string OceanOldHubUrl { get; set; }
        public string OceanOld_GetUserProfileByGameUrl { get; set; }
        public string OceanOld_GetHistoryJacPot { get; set; }
        public string OceanOld_GetHistoryBigWin { get; set; }
        public string OceanOld_GetJackPotAll { get; set; }
        public string OceanOld_Notify_Bigwin { get; set; }

        //Dancing Dynasty
        public string DancingHubUrl { get; set; }
        public string Dancing_GetAccountHistory { get; set; }
        public string Dancing_Statistic_Jackpot { get; set; }
        public string Dancing_Statistic_Freespin { get; set; }
        public string Dancing_Statistic_Crazy { get; set; }
        public string Dancing_Statistic_Khac { get; set; }
        public string Dancing_GetFreeTicket { get; set; }

        //Message Box
        public string IB_GetMessageInbox { get; set; }
        public string IB_CountMessageInbox { get; set; }
        public string IB_DeleteMessage { get; set; }
        public string IB_AckMessage { get; set; }
        public string IB_GetCaptcha { get; set; }
        public string IB_ReceiveInbox { get; set; }

        //url sự kiện
        public string EventURL { get; set; }

        //Vong quay may mắn
        public string VQMM_GetTurnUrl { get; set; }
        public string VQMM_GetSpinUrl { get; set; }
        public string VQMM_GetHistoryUrl { get; set; }

        //Vong quay may mắn vip
        public string VipVqmmGetTurnUrl { get; set; }
        public string VipVqmmGetSpinUrl { get; set; }
        public string VipVqmmGetHistoryUrl { get; set; }
        public string VipVqmmGetRankUrl { get; set; }

        //lottery
        public string LotterySetBetUrl { get; set; }
        public string LotteryTopProfitUrl { get; set; }
        public string LotteryBetOfAccountUrl { get; set; }
        public string LotteryGetResultsUrl { get; set; }
        public string LotteryCurrentDataUrl { get; set; }
        public string LotteryLocationByDateUrl { get; set; }
        public string LotteryBetTypeUrl { get; set; }

        //powerBallly
        public string PowerBallGetDataStatitics { get; set; }
        public string PowerBallGetCurrentData { get; set; }
        public string PowerBallGetBetOfAccount { get; set; }
        public string PowerBallGetTopSingles { get; set; }
        public string PowerBallGetTopGroups { get; set; }
        public string PowerBallGetGroupdetail { get; set; }
        public string PowerBallSetBet { get; set; }
        public string PowerBallGetJackpot { get; set; }

        //sodo
        public string Sodo_GetJackpot_API { get; set; }
        public string Sodo_Statistics_GetAPI { get; set; }
        public string Sodo_BigWin_GetAPI { get; set; }
        public string Sodo_SetBet_API { get; set; }
        public string Sodo_GetAccount_API { get; set; }
        public string Sodo_AccountHistory_GetAPI { get; set; }
        public string Sodo_TopAccount_GetAPI { get; set; }

        //sicbo
        public string Sicbo_GetJackpotFunds_GetAPI { get; set; }
        public string Sicbo_SetBet_GetAPI { get; set; }
        public string Sicbo_GetGameHistory_GetAPI { get; set; }
        public string Sicbo_GetAccountGameHistory_GetAPI { get; set; }
        public string Sicbo_GetTopAccountDaily_GetAPI { get; set; }
        public string Sicbo_GetTopAccount_GetAPI { get; set; }

        //roulette
        public string Roulette_Setbet_Post { get; set; }
        public string Roulette_GetGameHistory { get; set; }
        public string Roulette_GetAccountHistory { get; set; }
        public string Roulette_TopAccount { get; set; }
        //jackpot
        public string JackpotInfoUrl { get; set; }
        public string JackpotHistoryUrl { get; set; }

        //Game OTT
        public string OTTGetTopDailyWinners { get; set; }
        public string OTTGetStatitics { get; set; }
        public string OTTGetAccountHistory { get; set; }
        public string OTTGetArenaHistory { get; set; }
        public string OTTGetTopArena { get; set; }

        //Tour
        public string TourJackpotUrl { get; set; }
        public string TourGetTopPlayerVqrUrl { get; set; }
        public string TourGetTopPlayerStUrl { get; set; }
        public string TourJackpotMultiUrl { get; set; }
        public string TourFreeTicketUrl { get; set; }
        public string TourAccountNotifyUrl { get; set; }
        public string TourAccountHistoryVqrUrl { get; set; }
        public string TourAccountHistoryStUrl { get; set; }
        public string TourAccountHistoryVqrMultiUrl { get; set; }
        public string TourAccountHistoryStMultiUrl { get; set; }
        public string TourIngameHistoryVqr { get; set; }
        public string TourIngameHistoryVqrMulti { get; set; }
        public string TourIngameHistorySt { get; set; }
        public string TourIngameHistoryStMulti { get; set; }

        public string TourGetJackpotHistory { get; set; }

        public string TourDetailSessionUrl { get; set; }
        public string TourGameViewVqrUrl { get; set; }
        public string TourGameViewVqrMode10Url { get; set; }
        public string TourGameViewStUrl { get; set; }
        public string TourGameViewStMode10Url { get; set; }
        public string TourVqrHubUrl { get; set; }
        public string TourVqrMultiHubUrl { get; set; }
        public string TourStHubUrl { get; set; }
        public string TourStMultiHubUrl { get; set; }

        public string TourMultiRoomInfoUrl { get; set; }

        public string PokerAccountHistoryUrl { get; set; }
        public string PokerDetailSessionUrl { get; set; }
        public string PokerJackPotHistoryUrl { get; set; }
        public string PokerTopPlayerUrl { get; set; }
        public string PokerCurrentSessionUrl { get; set; }
        public string PokerChartsUrl { get; set; }
        public string PokerChartsDetailUrl { get; set; }
        public string PokerJackpotUrl { get; set; }

        public string PokerTournamentVipUrl { get; set; }
        public string PokerTournamentVipDetailUrl { get; set; }
        public string PokerTopPlayerVipUrl { get; set; }

        public string PokerTourHistoryUrl { get; set; }
        public string PokerTourInfoUrl { get; set; }
        public string PokerCheckRegisteredUrl { get; set; }
        public string PokerTourProfileUrl { get; set; }

        public string TourPokerHub10KUrl { get; set; }
        public string TourPokerHub50KUrl { get; set; }
        public string TourPokerHub100KUrl { get; set; }
        public string TourPokerHub200KUrl { get; set; }
        public string TourPokerHub500KUrl { get; set; }

        //game 2
        public string Serverfishing2Url { get; set; }

        /// <summary>
        /// SetToAlpha and SetToPublic run identical code. Being public, either can be called again
        /// later to re-read GAME_SERVER_URL. That overwrites every property the loop sets and
        /// resets AssetBundleUrl, which drops the version folder GameConfig appended.
        /// </summary>
        public void SetToAlpha()
        {
            SetToServer(Environment.GetEnvironmentVariable("GAME_SERVER_URL"));
        }
        public void SetToPublic()
        {
            SetToServer(Environment.GetEnvironmentVariable("GAME_SERVER_URL"));
        }

        /// <summary>
        /// Every endpoint slot becomes the game server's base address (the setting GAME_SERVER_URL)
        /// followed by the slot's name; the slots that callers extend with a path end with "/".
        /// With no setting, nothing is assigned.
        /// </summary>
        private void SetToServer(string server)
        {
            // With a null or empty value the method returns before touching anything, so
            // properties stay null and fields stay string.Empty. GameConfig's version suffix then
            // turns AssetBundleUrl into just that suffix, e.g. "1.0.12/".
            if (string.IsNullOrEmpty(server)) return;
            // Trimming all trailing "/" and adding exactly one keeps the separator single. Both
            // "S//" and "S" become "S/".
            server = server.TrimEnd('/') + "/";
            // GetProperties with no arguments returns the public properties of the runtime type,
            // which here are the auto-properties declared above. Each gets its own value, so the
            // order they come back in does not matter.
            foreach (var property in GetType().GetProperties())
            {
                // Only string-typed properties are written, and AuthenCookieName is skipped by
                // name. The third argument to SetValue is null because none of these properties is
                // an indexer.
                if (property.PropertyType == typeof(string) && property.Name != "AuthenCookieName")
                    property.SetValue(this, server + property.Name, null);
            }
            // These explicit lines must follow the loop. The loop cannot see fields, and for the
            // four MiniPoker properties it would otherwise leave the slashless values in place.
            LogUrl = server + "LogUrl";
            AssetBundleUrl = server + "AssetBundleUrl/";
            IapUrl = server + "IapUrl/";
            // The loop already gave this property "S/GetEventGoldenTicketMiniPoker"; this line
            // replaces it with the same path plus "/", and the next three lines do the same for
            // their properties.
            GetEventGoldenTicketMiniPoker = server + "GetEventGoldenTicketMiniPoker/";
            GetEventResultTicketMiniPoker = server + "GetEventResultTicketMiniPoker/";
            GetTicketChartMiniPoker = server + "GetTicketChartMiniPoker/";
            GetAccountTicketMinipoker = server + "GetAccountTicketMinipoker/";
            JsonConfigURL = server + "JsonConfigURL";
        }
    }
}
