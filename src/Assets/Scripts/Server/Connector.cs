/*
 * Sends login, registration, account, captcha, in-app purchase and dice-game history requests to
 * the server, and routes each reply to the game manager, the login or register screen, or the
 * caller's callback. Requests go through the base class's POST and GET with a flag that is false
 * for the login, register and portal captcha calls and true for account, payment and history
 * calls. Login replies store the session cookie through SetCookie and then pass to MapLoginResult,
 * which picks one of captcha, OTP, success or failure. The captcha token in _captcha is shared
 * state: each captcha fetcher overwrites it, Login and Register send it as "verify", and a login
 * that needs no captcha clears it. A captcha must therefore be fetched before those calls.
 * _manager is assigned only in Start, so any method that reads it before Start has run finds it
 * null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Assets.Scripts.Model;
using Assets.Scripts.Model.TaiXiu;
using BestHTTP;
using BestHTTP.Cookies;
using Newtonsoft.Json;
using DraleTiaPlugin.Connector;
using UnityEngine;

namespace Assets.Scripts.Server
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public partial class Connector : BaseConnector
    {
        private GameManager _manager;
        /// <summary>
        /// Holds element 0 of the last captcha reply and is sent next to the user's typed answer.
        /// </summary>
        private string _captcha;

        private string obrotorCaptcha;
        private string obrotorCaptchaMd5;
        private string obrotorTime;
        public Connector()
        {
        }
        void Start()
        {
            _manager = GameManager.Instance;
        }

        public void Login(string username, string password, string userCaptcha)
        {
            // The password is sent both as typed and as its MD5 hash from Utils.MD5. ticks is the
            // local time in 100-nanosecond units, so each call sends a different value.
            var postData = new Hashtable
            {
                {"username", username},
                {"password", password},
                {"passwordMD5", Utils.MD5(password)},
                {"ticks", DateTime.Now.Ticks},
                {"verify", _captcha},
                {"captcha", userCaptcha}
            };

            // The cookie is stored before the body is parsed by MapLoginResult. The second
            // callback handles a failed request: it marks the user logged out and reports through
            // LoginManager.
            POST(_manager.DomainInfo.LoginUrl, postData, false, response =>
            {
                SetCookie(response);
                MapLoginResult(response.DataAsText);
            }, () =>
            {
                IsLogin = false;
                LoginManager.Instance.SetMessage("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!");
                _manager.LoginFail();
            });
        }

        public void LoginOTP(string otp, string otpType, Action<HTTPResponse> callback)
        {
            // OtpToken is read from the AccountInfo that MapLoginResult stored, so this call
            // belongs after a login reply with IsOtp == 1.
            string url = GameManager.GameConfig.DomainConfig.CheckOTP;
            var postData = new Hashtable
            {
                {"otp", otp},
                {"otpToken", GameManager.Instance.AccountInfo.OtpToken},
                {"otpType", otpType}
            };

            // The raw reply goes to callback without any cookie handling. A failed request is only
            // logged, so callback never runs.
            POST(url, postData, true, response =>
            {
                callback(response);
            }, () =>
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        /// <summary>
        /// Example traces: CaptchaRequired true with Message "x" shows "x", calls LoginFail and
        /// fetches a new captcha image into LoginManager. CaptchaRequired false with AccountID 0
        /// fails. Otherwise IsOtp 1 opens the OTP step, and any other value calls LoginOK.
        /// </summary>
        private void MapLoginResult(string loginResult)
        {
            try
            {
                var result = JsonConvert.DeserializeObject<AccountModel>(loginResult);

                // The model is stored before any check, so even a rejected reply replaces
                // AccountInfo.
                GameManager.Instance.AccountInfo = result;

                if (result.CaptchaRequired) //Yeu cau captcha
                {
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        _manager.ShowMessage(result.Message);
                        _manager.LoginFail();
                    }

                    // This runs whether or not a message was shown, so each captcha-required reply
                    // refreshes the image and overwrites _captcha.
                    GetCaptchaPortal(LoginManager.Instance.setCaptchaTexture);
                }
                else
                {
                    _captcha = string.Empty;

                    if (result.AccountID == 0)
                    {
                        // Replacing loginResult with the server message and throwing sends control
                        // to the outer catch, which then shows that message instead of the raw
                        // JSON.
                        loginResult = result.Message;
                        throw new Exception();
                    }

                    if (_manager.AccountInfo.IsOtp == 1)
                    {
                        //Show Otp
                        _manager.LoginOTP();
                    }
                    else
                    {
                        // LoginOK errors are logged here so they do not reach the outer catch,
                        // which would show the JSON body and call LoginFail after a successful
                        // login.
                        try
                        {
                            _manager.LoginOK();
                        }
                        catch (Exception ex)
                        {
                            Debug.LogError(ex.Message + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse error, a null result or the AccountID rejection lands here. The text
                // shown is the raw body unless the AccountID check replaced it.
                Debug.LogError(ex.Message + ex.StackTrace);
                IsLogin = false;
                _manager.ShowMessage(loginResult);
                _manager.LoginFail();
            }
        }

        public void LoginByFb(FBLoginResult fbData)
        {
            var postData = new Hashtable
            {
                {"accesstoken", fbData.access_token},
                {"fbId", fbData.user_id},
                {"serviceId", 100000},
                {"SourceID", 1}
            };

            // Takes the same path as Login, except that a failed request reports through
            // _manager.ShowMessage rather than LoginManager.
            POST(_manager.DomainInfo.LoginFB, postData, false, response =>
            {
                SetCookie(response);
                MapLoginResult(response.DataAsText);
            }, () =>
            {
                IsLogin = false;
                _manager.ShowMessage("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!");
                _manager.LoginFail();
            });
        }

        public void LoginByGoogle(string userId, string token)
        {
            var postData = new Hashtable
            {
                {"accesstoken", token},
                {"googleId", userId},
                {"serviceId", 100000},
                {"sourceId", 1}
            };

            POST(_manager.DomainInfo.LoginGoogle, postData, false, response =>
            {
                SetCookie(response);
                MapLoginResult(response.DataAsText);
                // Of the login calls, only the Google path hides the loading indicator after
                // MapLoginResult returns.
                _manager.HideLoading();
            }, () =>
            {
                IsLogin = false;
                _manager.ShowMessage("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!");
                _manager.LoginFail();
            });
        }

        public void Logout()
        {
            // Local session state is reset before the request goes out, so the client counts as
            // logged out whatever the server answers. The reply is ignored.
            IsLogin = false;
            AuthenCookie = new Cookie(AuthenCookieName, string.Empty);
            CookieJar.Clear();
            //Logout session.
            GET(_manager.DomainInfo.LogoutUrl, true, response =>
            {
            });
        }

        /// <summary>
        /// An AccountID of 0 is treated as a rejected sign-up and shows the server message; a
        /// parse failure shows the body as the error. Both ask for a new captcha.
        /// </summary>
        public void Register(string userName, string password, string userCaptcha, Action loginOk = null)
        {
            var postData = new Hashtable
            {
                {"username", userName},
                {"password", password},
                {"passwordMD5", Utils.MD5(password)},
                {"ticks", DateTime.Now.Ticks},
                {"verify", _captcha},
                {"captcha", userCaptcha}
            };

            POST(_manager.DomainInfo.RegisterUrl, postData, false, response =>
            {
                var registerMessage = response.DataAsText;
                try
                {
                    var result = JsonConvert.DeserializeObject<AccountModel>(response.DataAsText);

                    if (result.AccountID == 0)
                    {
                        registerMessage = result.Message;
                        throw new Exception();
                    }

                    // On success the account is stored and the cookie set, then the optional
                    // loginOk runs before LoginOK.
                    GameManager.Instance.AccountInfo = result;

                    SetCookie(response);
                    if (loginOk != null) loginOk();
                    _manager.LoginOK();
                }
                catch (Exception)
                {
                    // Unlike MapLoginResult, this path hides the loader but does not call
                    // LoginFail.
                    IsLogin = false;
                    GameManager.Instance.MenuManager.PanelRegister.GetComponent<RegisterManager>().SetMessage(registerMessage);
                    GameManager.Instance.MenuManager.PanelRegister.GetComponent<RegisterManager>().ReCaptcha();
                    _manager.HideLoading();
                }
            }, () =>
            {
                GameManager.Instance.MenuManager.PanelRegister.GetComponent<RegisterManager>().SetMessage("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!");
                _manager.HideLoading();
            });
        }

        public void UpdateAccount(string nickName, string mobile, string passport, string email, Action<ResponseModel> callBack)
        {
            var postData = new Hashtable
            {
                {"nickName", nickName},
                {"mobile", mobile},
                {"passport", passport},
                {"email", email}
            };

            POST(_manager.DomainInfo.UpdateAccountUrl, postData, true, response =>
            {
                try
                {
                    // Hiding the loader first means it goes away even if SetCookie, parsing or
                    // callBack throws. Those errors are only logged.
                    _manager.HideLoading();

                    _manager.Connector.SetCookie(response);

                    callBack(JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText));

                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                }
            }, () =>
            {
                // On a failed request callBack never runs.
                Debug.Log("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!");
            });
        }

        public void GetAccountInfo()
        {
            // Copies six fields into the existing AccountInfo instead of replacing it, so values
            // that only the login reply carries, such as OtpToken, are kept. Parse errors are
            // dropped without any message.
            GET(_manager.DomainInfo.GetAccountInfoUrl, true, response =>
            {
                try
                {
                    var result = JsonConvert.DeserializeObject<AccountModel>(response.DataAsText);

                    _manager.AccountInfo.CoinBalance = result.CoinBalance;
                    _manager.AccountInfo.NormelorBalance = result.NormelorBalance;
                    _manager.AccountInfo.AvatarID = result.AvatarID;
                    _manager.AccountInfo.GoAccount = result.GoAccount;
                    _manager.AccountInfo.VipMemberType = result.VipMemberType;
                    _manager.AccountInfo.Profile = result.Profile;

                    GameManager.Instance.ShowAccountInfo();
                }
                catch (Exception)
                {
                }
            });
        }

        public void UpdateAvatar(string id, Action callBackSuccess, Action<string> callBackFail)
        {
            string url = GameManager.GameConfig.DomainConfig.UpdateAvatar;

            Hashtable postData = new Hashtable
            {
                {"AvatarId", id}
            };

            POST(url, postData, true, response =>
            {
                try
                {
                    callBackSuccess();
                }
                catch
                {
                    // A non-empty body is passed through convertMessenger. An empty body gets the
                    // fixed connection message instead.
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }, () =>
            {
                callBackFail("Không thể kết nối được tới máy chủ!");
            });
        }

        /// <summary>
        /// Each purchase call shows the loader, posts with the flag set to IapUrl plus an endpoint
        /// name, and hides the loader after the raw body has gone to callBack. On a failed request
        /// callBack never runs.
        /// </summary>
        public void GetPayload(Action<string> callBack)
        {
            Hashtable postData = new Hashtable();
            _manager.ShowLoading();

            // The endpoint name is appended directly, so IapUrl must end with a separator: an
            // IapUrl of ".../iap/" gives ".../iap/PayLoad".
            POST(GameManager.GameConfig.DomainConfig.IapUrl + "PayLoad", postData, true, response =>
            {
                callBack(response.DataAsText);
                _manager.HideLoading();
            }, () =>
            {
                Debug.Log("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!");
                _manager.HideLoading();
            });
        }

        public void CreateOrder(string itemId, string payload, Dictionary<string, string> extra, Action<string> callBack)
        {
            // extra is sent as one JSON text field. A dictionary with key k and value v becomes
            // {"k":"v"}, and a null extra becomes the text null.
            Hashtable postData = new Hashtable
            {
                {"itemId", itemId},
                {"payload", payload},
                {"extra", JsonConvert.SerializeObject(extra)}
            };

            _manager.ShowLoading();

            POST(GameManager.GameConfig.DomainConfig.IapUrl + "CreateOrder", postData, true, response =>
            {
                callBack(response.DataAsText);
                _manager.HideLoading();
            }, () =>
            {
                Debug.Log("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!");
                _manager.HideLoading();
            });
        }

        public void ConfirmOrder(string itemId, string payload, Action<string> callBack)
        {
            Hashtable postData = new Hashtable
            {
                {"itemId", itemId},
                {"payload", payload}
            };

            _manager.ShowLoading();

            POST(GameManager.GameConfig.DomainConfig.IapUrl + "confirmorder", postData, true, response =>
            {
                callBack(response.DataAsText);
                _manager.HideLoading();
            }, () =>
            {
                Debug.Log("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!");
                _manager.HideLoading();
            });
        }

        /// <summary>
        /// The reply must be a JSON string array: element 0 goes to _captcha and element 1 is
        /// base64 image data. The 86 by 40 size is only a starting size, since LoadImage resizes
        /// the texture to the decoded image. Parse errors in this callback are not caught here.
        /// </summary>
        public void GetCaptcha(Action<Texture2D> callback)
        {
            GET(_manager.DomainInfo.GetAccountCaptcha, false, response =>
            {
                var lstResult = JsonConvert.DeserializeObject<string[]>(response.DataAsText);
                _captcha = lstResult[0];
                var bytes = Convert.FromBase64String(lstResult[1]);
                var captchaTexture = new Texture2D(86, 40, TextureFormat.ARGB32, false);
                captchaTexture.LoadImage(bytes);
                callback(captchaTexture);
            }, () =>
            {
                LoginManager.Instance.SetMessage("Không lấy được captcha!");
                _manager.LoginFail();
            });
        }

        /// <summary>
        /// Works like GetCaptcha but reads from GetCaptchaUrl. MapLoginResult calls it when a login
        /// reply demands a captcha.
        /// </summary>
        public void GetCaptchaPortal(Action<Texture2D> callback)
        {
            GET(_manager.DomainInfo.GetCaptchaUrl, false, response =>
            {
                var lstResult = JsonConvert.DeserializeObject<string[]>(response.DataAsText);
                _captcha = lstResult[0];
                var bytes = Convert.FromBase64String(lstResult[1]);
                var captchaTexture = new Texture2D(86, 40, TextureFormat.ARGB32, false);
                captchaTexture.LoadImage(bytes);
                callback(captchaTexture);
            }, () =>
            {
                LoginManager.Instance.SetMessage("Không lấy được captcha!");
                _manager.LoginFail();
            });
        }

        /// <summary>
        /// Takes the URL and cookie flag from the caller and also passes the token to the callback.
        /// It still overwrites _captcha, so a later Login or Register sends this token.
        /// </summary>
        public void GetCaptchaPaymentAndAccount(string url, bool isUseCookie, Action<Texture2D, string> callback)
        {
            GET(url, isUseCookie, response =>
            {
                string[] lstResult = JsonConvert.DeserializeObject<string[]>(response.DataAsText);
                _captcha = lstResult[0];
                var bytes = Convert.FromBase64String(lstResult[1]);
                var captchaTexture = new Texture2D(86, 40, TextureFormat.ARGB32, false);
                captchaTexture.LoadImage(bytes);
                callback(captchaTexture, _captcha);
            }, () =>
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        public void GetBetDetailsLuckyDice(long sessionId, int betType, bool isUseCookie, Action<string> callback)
        {
            // For example, sessionId 1234 and betType 1 append "/?SessionID=1234&BetType=1" to
            // GetBetDetails.
            string url = _manager.DomainInfo.GetBetDetails + "/?SessionID=" + sessionId + "&BetType=" + betType;
            GET(url, true, response =>
            {
                callback(response.DataAsText);
            }, () =>
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        public void GetSessionBetDetails(long sessionId, int betType, bool isUseCookie, Action<string> callback)
        {
            // The loader is hidden here only on failure. On success, callback receives the raw
            // body and is left to hide it.
            BDontDestroySingleton<GameManager>.Instance.ShowLoading();
            string url = _manager.DomainInfo.GetSessionBetDetails + "/?SessionID=" + sessionId + "&BetType=" + betType;
            POST(url, null, true, response =>
            {
                callback(response.DataAsText);
            }, () =>
            {
                BDontDestroySingleton<GameManager>.Instance.ShowMessage("Không thể kết nối được tới máy chủ!");
                BDontDestroySingleton<GameManager>.Instance.HideLoading();
            });
        }

        public void GetHistoryTaiXiu(int betType, int topCount, Action<string> callback)
        {
            // For example, betType 1 and topCount 50 give "/?BetType=1&TopCount=50" after
            // GetAccountHistoryLuckyDice.
            string url = _manager.DomainInfo.GetAccountHistoryLuckyDice + "/?BetType=" + betType + "&TopCount=" + topCount;
            GET(url, true, response =>
            {
                callback(response.DataAsText);
            }, () =>
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        public void GetStatisticalLuckyDice(Action<string> callback)
        {
            string url = _manager.DomainInfo.GetStatisticalLuckyDice;
            // Posts with no form data. The raw body goes to callback, and a failed request is only
            // logged.
            POST(url, null, true, response =>
            {
                callback(response.DataAsText);
            }, () =>
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        public void GetRankTaiXiu(int betType, int topCount, Action<string> callback)
        {
            // Builds its query the same way as GetHistoryTaiXiu, but on
            // GetTopDailyWinnersLuckyDice.
            string url = _manager.DomainInfo.GetTopDailyWinnersLuckyDice + "/?BetType=" + betType + "&TopCount=" + topCount;
            GET(url, true, response =>
            {
                callback(response.DataAsText);
            }, () =>
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        public void GetTopEventTaiXiu(string eventType, string EventDate, string topcount, Action<List<TopEventTaiXiuModel>> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = _manager.DomainInfo.GetTopEventLuckyDice;
            // The query starts with "?" directly, without the "/" the other dice URLs add, and the
            // three strings are inserted as given.
            url += "?EventType=" + eventType + "&EventDate=" + EventDate + "&TopCount=" + topcount;
            POST(url, null, true, response =>
            {
                try
                {
                    // A body that does not parse as a list goes to CallBackFail through
                    // convertMessenger. A failed request is only logged, so neither callback runs.
                    List<TopEventTaiXiuModel> lst = JsonConvert.DeserializeObject<List<TopEventTaiXiuModel>>(response.DataAsText);
                    CallBackSuccess(lst);
                }
                catch
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        CallBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }, () =>
            {
                Debug.Log("Không thể kết nối được tới máy chủ!");
            });
        }

        private string convertMessenger(string messenger)
        {
            // The check ignores case, so a body containing "HTTP:" anywhere, such as an HTML error
            // page, is swapped for a generic retry-later message. Any other text is returned
            // unchanged.
            if (messenger.ToLower().Contains("http:"))
            {
                return "Có lỗi xảy ra vui lòng thử lại sau!";
            }
            else
            {
                return messenger;
            }
        }
    }
}
