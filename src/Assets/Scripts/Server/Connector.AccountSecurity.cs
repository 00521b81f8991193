/*
 * Sends the game client's account-security and payment-lookup requests to its web API and turns
 * each reply into a success or failure callback. Each method builds a URL from the GameManager
 * singleton's DomainInfo, the static GameConfig.DomainConfig, _manager or a fixed address, and may
 * add a Hashtable body. It passes these to the inherited POST or GET helper together with two
 * lambdas: one for a response that arrived and one for a request that produced none. Replies are
 * parsed with Json.NET, and each method applies its own success test. Failure text comes from
 * convertMessenger on a non-empty body, or from a fixed Vietnamese message meaning either that the
 * server cannot be reached or that an error occurred and the user should try again later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Assets.Scripts.Model.NapTieu;
using Assets.Scripts.Model.VipAndGiftCode;
using BestHTTP;
using Newtonsoft.Json;
using DraleTiaPlugin.Connector;
using UnityEngine;
using ResponseModel = Assets.Scripts.Model.ResponseModel;

namespace Assets.Scripts.Server
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public partial class Connector : BaseConnector
    {
        /// <summary>
        /// Posts with no body to the VipCodeSendSMS address and reports only success or a message
        /// to the caller. The reply must parse as ResponseModel before any test runs; a body that
        /// does not parse goes to the catch.
        /// </summary>
        public void SendSMSVipCode(Action CallBackSuccess, Action<string> callBackFail)
        {
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.VipCodeSendSMS;
            POST(url, null, false,
                response =>
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        // Either test alone is enough. A reply with ResponseStatus 0 and HTTP
                        // status 200 succeeds, and so does one with ResponseStatus 1 and status
                        // 500.
                        if (model.ResponseStatus > 0 || response.StatusCode == 200)
                        {
                            CallBackSuccess();
                        }
                        else
                        {
                            
                            // convertMessenger receives the raw body. The fixed cannot-connect
                            // text is used only when the body is null or empty.
                            if (!string.IsNullOrEmpty(response.DataAsText))
                                callBackFail(convertMessenger(response.DataAsText));
                            else callBackFail("Không thể kết nối được tới máy chủ!");
                        }
                    }
                    catch
                    {
                        // Reached when the body does not parse, or when CallBackSuccess itself
                        // throws. In that second case callBackFail runs after the success callback
                        // has already started, so the caller can see both.
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    // Runs when the helper reports no usable response. The message is fixed, and
                    // no body is inspected.
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }

        /// <summary>
        /// Submits the one-time code to the ActiveVipCode address. Success depends only on the
        /// Authen flag of ActiveVipCodeModel, never on the HTTP status. A false Authen takes the
        /// failure branch and passes the converted body.
        /// </summary>
        public void ActiveVipCode(string otpCode,Action CallBackSuccess, Action<string> callBackFail)
        {
            // The key is spelled Otp with a capital O here, while most other bodies in this class
            // use otp.
            var body = new Hashtable {{"Otp", otpCode }};
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.ActiveVipCode;
            POST(url, body, false,
                response =>
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<ActiveVipCodeModel>(response.DataAsText);
                        if (model.Authen)
                        {
                            CallBackSuccess();
                        }
                        else
                        {
                            
                            if (!string.IsNullOrEmpty(response.DataAsText))
                                callBackFail(convertMessenger(response.DataAsText));
                            else callBackFail("Không thể kết nối được tới máy chủ!");
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Posts with no body and checks only that the HTTP status is 200. The body is never
        /// parsed, and no data reaches CallBackSuccess.
        /// </summary>
        public void GetVipCodeInfo(Action CallBackSuccess, Action<string> callBackFail)
        {
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetVipCodeInfo;
            POST(url, null, false,
                response =>
                {
                    try
                    {
                        if (response.StatusCode == 200)
                        {
                            CallBackSuccess();
                        }
                        else
                        {
                            // Any status other than 200 yields the fixed try-again text, not the
                            // converted body.
                            callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Shows the loading indicator, then GETs a fixed address and copies RegisterAppOtp from
        /// the AccountModel reply into the shared GameManager.AccountInfo before calling Success.
        /// There is no failure callback, so on a bad body or no response the caller hears nothing;
        /// the method only logs and hides the indicator.
        /// </summary>
        public void GetAccountSMSPlusInfo(Action Success)
        {
            BDontDestroySingleton<GameManager>.Instance.ShowLoading();
            var url = "https://profile.gameportal.example/api/Account/GetAccountSMSPlusInfo";
            GET(url, false,
                response =>
                {
                    try
                    {
                        var model = JsonConvert.DeserializeObject<AccountModel>(response.DataAsText);
                        BDontDestroySingleton<GameManager>.Instance.AccountInfo.RegisterAppOtp = model.RegisterAppOtp;
                        // The indicator is hidden before Success runs. If Success throws, the
                        // catch hides it a second time.
                        BDontDestroySingleton<GameManager>.Instance.HideLoading();
                        Success();
                    }
                    catch
                    {
                        Debug.Log("Không thể kết nối được tới máy chủ!");
                        BDontDestroySingleton<GameManager>.Instance.HideLoading();
                    }
                },
                () =>
                {
                    Debug.Log("Không thể kết nối được tới máy chủ!");
                    BDontDestroySingleton<GameManager>.Instance.HideLoading();
                });
        }
        /// <summary>
        /// Posts with no body and treats any delivered response as success without reading its
        /// status or body. callBackFail runs when no response arrives, or when callbackSuccess
        /// throws.
        /// </summary>
        public void SMSPlusCreateService(Action callbackSuccess, Action<string> callBackFail)
        {
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.SMSPlusCreateService;
            POST(url, null, false,
                response =>
                {
                    try
                    {
                        callbackSuccess();
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Takes its address from the static GameConfig.DomainConfig rather than the GameManager
        /// instance, and sends otp and OtpType.
        /// </summary>
        public void SMSPlusCancelService(string otp, string otpType, Action callBackSuccess, Action<string> callBackFail)
        {
            var url = GameManager.GameConfig.DomainConfig.SMSPlusCancelService;
            var body = new Hashtable { { "otp", otp}, {"OtpType", otpType } };
            POST(url, body, true,
                response =>
                {
                    try
                    {
                        var result= JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        // Both conditions must hold. A 200 reply whose ResultText is null or empty
                        // is reported as a failure, using the converted body.
                        if (response.StatusCode == 200&& !string.IsNullOrEmpty(result.ResultText))
                        {
                            callBackSuccess();
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(response.DataAsText))
                                callBackFail(convertMessenger(response.DataAsText));
                            else callBackFail("Không thể kết nối được tới máy chủ!");
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Sends the one-time code, its type and a number parsed from rikmin to the
        /// SMSPlusUpdateService address from GameConfig. Any reply that parses counts as success,
        /// and only its ResultText is forwarded.
        /// </summary>
        public void SMSPlusUpdateService(string otp, string otpType, string rikmin, Action<string> callBackSuccess, Action<string> callBackFail)
        {
            var url = GameManager.GameConfig.DomainConfig.SMSPlusUpdateService;
            // long.Parse runs while the body is built, before POST is called. A null, empty,
            // non-numeric or out-of-range rikmin throws straight to the caller, and neither
            // callback runs. For example "5000" becomes 5000, while "5,000" throws
            // FormatException. The type is added under both OtpType and otpType; a default
            // Hashtable treats these as two separate keys.
            var body = new Hashtable { { "otp", otp }, {"OtpType", otpType }, {"otpType", otpType }, {"normelorMin",long.Parse(rikmin) } };
            POST(url, body,true,
                 response =>
                 {
                     try
                     {
                         var result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                         // There is no status test here. The caller must judge the outcome from
                         // ResultText, which may be null.
                         callBackSuccess(result.ResultText);
                     }
                     catch
                     {
                         if (!string.IsNullOrEmpty(response.DataAsText))
                             callBackFail(convertMessenger(response.DataAsText));
                         else callBackFail("Không thể kết nối được tới máy chủ!");
                     }
                 },
                () =>
                {   
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Follows the same flow as SMSPlusUpdateService against a fixed address, with only otp in
        /// the body. Every fallback here, including no response, uses the try-again text instead of
        /// the cannot-connect text.
        /// </summary>
        public void SMSPlusUpdate(string otp, Action<string> callBackSuccess, Action<string> callBackFail)
        {
            var url = "https://profile.gameportal.example/api/Account/SMSPlusUpdate";
            var body = new Hashtable { { "otp", otp } };
            POST(url, body,true,
                 response =>
                 {
                     try
                     {
                         var result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                         callBackSuccess(result.ResultText);
                     }
                     catch
                     {
                         if (!string.IsNullOrEmpty(response.DataAsText))
                             callBackFail(convertMessenger(response.DataAsText));
                         else callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                     }
                 },
                () =>
                {
                    callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                });
        }
        /// <summary>
        /// GETs the GetSMSInfo address from GameConfig and forwards the parsed CheckSMSPlusModel
        /// with no status check, so the screen decides from the model's contents.
        /// </summary>
        public void CheckSMSPlus(Action<Model.Hoso.CheckSMSPlusModel> callBackSuccess, Action<string> callBackFail)
        {
            var url = GameManager.GameConfig.DomainConfig.GetSMSInfo;
            GET(url, true,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<Model.Hoso.CheckSMSPlusModel>(response.DataAsText);

                        callBackSuccess(result);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// GETs the GetListGame address from GameConfig and forwards the parsed model without any
        /// status check.
        /// </summary>
        public void GetListGame(Action<Model.BaoMat.GameBlock.GetListGame> callBackSuccess, Action<string> callBackFail)
        {
            var url = GameManager.GameConfig.DomainConfig.GetListGame;
            GET(url, true,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<Model.BaoMat.GameBlock.GetListGame>(response.DataAsText);

                        callBackSuccess(result);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Sends the game selection as a single string under Games, in whatever format the caller
        /// built, together with OtpType and otp.
        /// </summary>
        public void ConfirmBlockGame(string lsGameBlock, string otpType, string otp, Action<string> callBackSuccess, Action<string> callBackFail)
        {
            var body= new Hashtable { { "Games", lsGameBlock }, { "OtpType", otpType }, { "otp", otp }};
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.ConfirmBlockGame;
            POST(url, body,true,
                response =>
                {
                    try
                    {
                        var result= JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        // Every reply that parses takes this path. The caller must read
                        // MessageText to tell a rejection from an acceptance.
                        callBackSuccess(result.MessageText);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Gives the raw response text to callBack with no parsing or status check, leaving
        /// interpretation to the caller.
        /// </summary>
        public void ConfirmCancelMobile(string otp, Action<string> callBack)
        {
            var body = new Hashtable { { "otp", otp } };
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.ConfirmCancelMobile;
            POST(url, body,true,
                response =>
                {
                    callBack(response.DataAsText);
                },
                () =>
                {
                    // When no response arrives, the message is only logged and callBack is never
                    // invoked, so a waiting screen gets no signal.
                    Debug.Log("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Posts with no body to the SendMailConfirm address and, on success, hands back the Email
        /// field of the reply.
        /// </summary>
        public void ConfirmEmail(Action<string> callBackSuccess, Action<string> callBackFail)
        {
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.SendMailConfirm;
            POST(url, null, false,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        // Zero counts as success here. A negative status passes the server's
                        // Message, or the try-again text when Message is null or empty.
                        if (result.ResponseStatus >= 0)
                        {
                            callBackSuccess(result.Email);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(result.Message))
                                callBackFail(result.Message);
                            else callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Sends the code under Otp to the ConfirmMobile address.
        /// </summary>
        public void ConfirmMobile(string otp, Action callBackSuccess, Action<string> callBackFail)
        {
            var body = new Hashtable { { "Otp", otp } };
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.ConfirmMobile;
            POST(url, body, true,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        // ResponseModel has two members that differ only in case, ResponseStatus
                        // and responseStatus, and both must be zero or above. For example,
                        // ResponseStatus 0 with responseStatus -1 fails.
                        if (result.ResponseStatus >= 0 && result.responseStatus >= 0)
                        {
                            callBackSuccess();
                        }
                        else
                        {
                            // Message is passed without an empty check, unlike ConfirmEmail, so
                            // the caller may receive null or an empty string.
                            callBackFail(result.Message);
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Sends the address under email. Only the upper-case ResponseStatus is tested, and zero or
        /// above succeeds. On failure Message is passed without an empty check.
        /// </summary>
        public void UpdateEmail(string email, Action callBackSuccess, Action<string> callBackFail)
        {
            var body = new Hashtable { { "email", email } };
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.UpdateEmail;
            POST(url, body, true,
                response =>
                {
                    try
                    {
                        
                        var result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        if (result.ResponseStatus >= 0)
                        {
                            callBackSuccess();
                        }
                        else
                        {
                            callBackFail(result.Message);
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Sends the number under mobile.
        /// </summary>
        public void UpdateMobile(string phone, Action callBackSuccess, Action<string> callBackFail)
        {
            var body = new Hashtable {{"mobile", phone}};
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.UpdateMobile;
            POST(url,body,true,
                response =>
                {
                    try
                    {

                        var result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        // Tests only the lower-case responseStatus, the opposite member from
                        // UpdateEmail. A negative value yields Message, or the try-again text when
                        // Message is empty.
                        if (result.responseStatus >=0)
                        {
                            callBackSuccess();
                        }
                        else
                        {   
                            if (!string.IsNullOrEmpty(result.Message))
                                callBackFail(result.Message);
                            else callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Sends the amount under normelor exactly as the caller's string, without parsing it on
        /// the client as SMSPlusUpdateService does.
        /// </summary>
        public void LockNormelor(string normelor, Action<Model.BaoMat.SealNormelorModel> callBackSuccess, Action<string> callBackFail)
        {
            var body = new Hashtable {{"normelor", normelor}};
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.LockNormelor;
            POST(url, body,true,
                response =>
                {
                    try
                    {
                        // The model is forwarded without a status check. The screen must read the
                        // outcome from SealNormelorModel.
                        var result = JsonConvert.DeserializeObject<Model.BaoMat.SealNormelorModel>(response.DataAsText);
                        callBackSuccess(result);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Uses the same request shape as LockNormelor plus otp and OtpType. The parsed
        /// SealNormelorModel is forwarded without a status check, so the caller reads the outcome
        /// from it.
        /// </summary>
        public void UnLockNormelor(string normelor,string otp,string otpType, Action<Model.BaoMat.SealNormelorModel> callBackSuccess, Action<string> callBackFail)
        {
            var body = new Hashtable {{"normelor", normelor}, { "otp", otp }, {"OtpType", otpType} };
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.UnLockNormelor;
            POST(url, body, true,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<Model.BaoMat.SealNormelorModel>(response.DataAsText);
                        callBackSuccess(result);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Sends the new number under Mobile with otp and returns the raw text as
        /// ConfirmCancelMobile does. When no response arrives it only logs, and callBack never
        /// runs.
        /// </summary>
        public void ChangeMobile(string mobile, string otp, Action<string> callBack)
        {
            var body = new Hashtable { { "Mobile", mobile },{ "otp", otp } };
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.ChangeMobile;
            POST(url, body,true,
                response =>
                {
                   callBack(response.DataAsText);
                },
                () =>
                {
                    Debug.Log("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Sends the new and current passwords, the user's captcha answer under captcha, and the
        /// current value of the _captcha field under verify.
        /// </summary>
        public void ChangePassword(string newPassword, string password, string userCaptcha, Action callBackSuccess, Action<string> callBackFail)
        {
            var body = new Hashtable { { "NewPassword", newPassword }, { "Password", password }, { "captcha", userCaptcha }, { "verify",_captcha } };
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.ChangePassword;
            POST(url, body,true,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        // Success requires exactly 1, so 0 or 2 fail here even though several
                        // other methods accept 0. The failure text is the Descripton member, not
                        // Message.
                        if (result.responseStatus == 1)
                        {
                            callBackSuccess();
                        }
                        else
                        {
                            callBackFail(result.Descripton);
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Posts with no body and parses the reply as VipTradeNormelorModel.
        /// </summary>
        public void DeductPoint(Action<Model.Hoso.VipTradeNormelorModel> callBackSuccess, Action<string> callBackFail)
        {
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.DeductPoint;
            POST(url, null, false,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<Model.Hoso.VipTradeNormelorModel>(response.DataAsText);
                        // The test is strictly above zero, so a status of 0 fails here, unlike the
                        // zero-or-above tests elsewhere. On failure any server text is ignored in
                        // favour of the fixed try-again message.
                        if (result.ResponseStatus >0)
                        {
                            callBackSuccess(result);
                        }
                        else
                        {
                            callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Bundles the email, new password, account name, captcha answer, numeric type, otp and the
        /// _captcha field as verify.
        /// </summary>
        public void ResetPassword(string email, string password, string accountName, string userCaptcha, int type, string otp, Action callbackSuccess, Action<string> callBackFail)
        {
            var body = new Hashtable { { "Email", email }, { "Password", password }, { "accountName", accountName }, { "captcha", userCaptcha }, {"type",type }, { "otp", otp }, {"verify",_captcha} };
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.ResetPassword;
            POST(url, body,true,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        // As in ConfirmMobile, both status members must be zero or above.
                        // Otherwise Message is passed on unchecked.
                        if (result.ResponseStatus >=0 && result.responseStatus >=0)
                        {
                            callbackSuccess();
                        }
                        else
                        {
                            callBackFail(result.Message);
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// Sends the email and account name with the same captcha pair, captcha and verify, as
        /// ChangePassword and ResetPassword. It succeeds on a ResponseStatus of zero or above and
        /// otherwise passes Message.
        /// </summary>
        public void SendMailOtp(string email, string accountname, string userCaptcha, Action callbackSuccess, Action<string> callBackFail)
        {
            var body = new Hashtable { { "Email", email }, { "accountName", accountname }, { "captcha", userCaptcha }, {"verify",_captcha }};
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.SendMailOtp;
            POST(url, body,true,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                        if (result.ResponseStatus >= 0)
                        {
                            callbackSuccess();
                        }
                        else
                        {
                            callBackFail(result.Message);
                        }
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        public void GetPriceList(byte moneytype ,string telco,Action<List<PriceList>> callBackSuccess, Action<string> callBackFail)
        {
            // Builds the query by plain concatenation, with the base taken from _manager instead
            // of the singleton. moneytype prints as its decimal value, and telco is appended
            // without URL escaping. For example, moneytype 2 and telco "ABC" append
            // ?moneyType=2&telco=ABC.
            var url = _manager.DomainInfo.GetPriceList + "?moneyType="+moneytype +"&telco=" +telco;
            GET(url, true,
                response =>
                {
                    try
                    {
                        // The reply must be a JSON array for this to produce a list. A JSON object
                        // lands in the catch.
                        var result = JsonConvert.DeserializeObject<List<PriceList>>(response.DataAsText);
                        callBackSuccess(result);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// GETs a fixed address.
        /// </summary>
        public void GetListPricePayoneQ(Action<List<pricePayOneQModel>>callBackSuccess,Action<string> callBackFail)
        {
            var url = "https://profile.gameportal.example/api/Global/GetListPricePayoneQ";
            GET(url, true,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<PricePayoneQ>(response.DataAsText);
                        // The reply is a wrapper object, and only its List property reaches the
                        // caller.
                        callBackSuccess(result.List);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
        /// <summary>
        /// GETs a fixed address and forwards the whole parsed MethodPayoneQ with no status check.
        /// </summary>
        public void GetListMethodPayoneQ(Action<MethodPayoneQ> callBackSuccess, Action<string> callBackFail)
        {
            var url = "https://profile.gameportal.example/api/Global/GetListMethodPayoneQ";
            GET(url, true,
                response =>
                {
                    try
                    {
                        var result = JsonConvert.DeserializeObject<MethodPayoneQ>(response.DataAsText);
                        callBackSuccess(result);
                    }
                    catch
                    {
                        if (!string.IsNullOrEmpty(response.DataAsText))
                            callBackFail(convertMessenger(response.DataAsText));
                        else callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                },
                () =>
                {
                    callBackFail("Không thể kết nối được tới máy chủ!");
                });
        }
    }
}
