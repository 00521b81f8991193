/*
 * Wraps the game server's payment, top-up, shop, transfer and account-check endpoints as
 * asynchronous calls that report back through success and failure delegates. Each method builds
 * its URL from one of three places: the static GameManager.GameConfig.DomainConfig, the _manager
 * field's DomainInfo, or the GameManager singleton's DomainInfo. It then packs form fields into a
 * Hashtable and hands them to the inherited GET or POST. The response handler deserializes the
 * body with Newtonsoft.Json and calls the success delegate, or passes the body through
 * convertMessenger to the failure delegate when parsing or a result check fails, using a fixed
 * Vietnamese message when the body is empty. Captcha-protected calls send the user's answer as
 * captcha and the connector's shared _captcha value as verify, and purchase and transfer requests
 * have matching confirm methods that post only an OTP and its type.
 */
using System;
using System.Collections;
using UnityEngine;
using DraleTiaPlugin.Connector;
using Assets.Scripts.Model;
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Assets.Scripts.Model.NapTieu;
using BestHTTP;

namespace Assets.Scripts.Server
{
    public partial class Connector : BaseConnector
    {
        #region Public Methods

        /// <summary>
        /// Posts the order fields and expects the body to be a single JSON string, which goes to
        /// CallBackSuccess unchanged; for example, a body of "abc" in quotes yields abc. A bare
        /// unquoted text body or a JSON object makes DeserializeObject&lt;string&gt; throw, so that
        /// text goes through convertMessenger to CallBackFail instead. WonAmount is forwarded as
        /// the caller's string without any parsing.
        /// </summary>
        public void PayOneQCreateOrder(string email, string Method, string WonAmount, string captcha, string domain, Action<string> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = GameManager.GameConfig.DomainConfig.ApiUrl + "/api/Global/PayOneQCreateOrder";
            Hashtable parameter = new Hashtable();
            parameter.Add("Email",email);
            parameter.Add("Method",Method);
            parameter.Add("WonAmount",WonAmount);
            // verify carries the value currently stored in the connector's _captcha field, while
            // captcha carries the answer the user typed; every captcha-protected request in this
            // class sends both.
            parameter.Add("verify",_captcha);
            parameter.Add("captcha",captcha);
            parameter.Add("domain",domain);
            POST(url, parameter, true, response =>
            {
                try
                {
                    // CallBackSuccess runs inside the try, so an exception thrown by the caller's
                    // own handler also lands in the catch below and produces a CallBackFail call
                    // with the body text.
                    var data = JsonConvert.DeserializeObject<string>(response.DataAsText);                    
                    CallBackSuccess(data);
                }
                catch
                {
                    // With an empty body there is nothing for convertMessenger to work on, so the
                    // fixed cannot-connect message is sent instead.
                    if (!String.IsNullOrEmpty(response.DataAsText))
                    {
                        CallBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }

            }, () => Debug.Log("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Uses the same request and reply shape as PayOneQCreateOrder, with only the amount, the
        /// captcha pair and the domain. A JSON string body is returned to CallBackSuccess, and
        /// anything that fails to parse as a string is routed through convertMessenger.
        /// </summary>
        public void DoEwallet(string amount, string captcha, string domain, Action<string> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = GameManager.GameConfig.DomainConfig.ApiUrl + "/api/Global/DoEwallet";
            Hashtable parameter = new Hashtable();
            parameter.Add("amount",amount);
            parameter.Add("verify",_captcha);
            parameter.Add("captcha",captcha);
            parameter.Add("domain",domain);
            POST(url, parameter, true, response =>
            {
                try
                {
                    // As in PayOneQCreateOrder, the success delegate runs inside the try, so an
                    // exception it throws is reported through CallBackFail.
                    var data = JsonConvert.DeserializeObject<string>(response.DataAsText);                    
                    CallBackSuccess(data);
                }
                catch
                {
                    if (!String.IsNullOrEmpty(response.DataAsText))
                    {
                        CallBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }

            }, () => Debug.Log("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Fetches the billing-method list with a GET and deserializes the whole body into one
        /// ListBillingMethod object. A body holding the JSON literal null deserializes without
        /// error, so CallBackSuccess can receive null.
        /// </summary>
        public void GetListBillingMethod(Action<ListBillingMethod> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = GameManager.GameConfig.DomainConfig.ApiUrl + "/api/Global/GetListBillingMethod";
            GET(url, true, response =>
            {
                try
                {
                    var data = JsonConvert.DeserializeObject<ListBillingMethod>(response.DataAsText);
                    
                    CallBackSuccess(data);
                }
                catch
                {
                    if (!String.IsNullOrEmpty(response.DataAsText))
                    {
                        CallBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }

            }, () => CallBackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Fetches card configuration as a JSON array mapped to List&lt;MyCardConfig&gt;. An empty
        /// array gives an empty list rather than a failure, so CallBackSuccess must cope with zero
        /// entries.
        /// </summary>
        public void GetMyCardConfig(Action<List<MyCardConfig>> CallBackSuccess, Action<string> CallBackFail)
        {
            string url = GameManager.GameConfig.DomainConfig.ApiUrl + "/api/Global/GetMyCardConfig";
            GET(url, true, response =>
            {
                try
                {
                    var data = JsonConvert.DeserializeObject<List<MyCardConfig>>(response.DataAsText);
                    
                    CallBackSuccess(data);
                }
                catch
                {
                    if (!String.IsNullOrEmpty(response.DataAsText))
                    {
                        CallBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }

            }, () => CallBackFail("Không thể kết nối được tới máy chủ!"));
            
        }        

        /// <summary>
        /// Posts with no form parameters to the telco-list URL from _manager.DomainInfo. The
        /// request goes through the GameManager singleton's Connector rather than through this
        /// instance, so it runs on that connector even when it is a different object.
        /// </summary>
        public void GetListTelco(Action<List<Prize>> callbackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.GetListTelco;

            BDontDestroySingleton<GameManager>.Instance.Connector.POST(url, null, true,
               response =>
               {
                   try
                   {
                       // The reply must be a JSON array of Prize objects; a single object or plain
                       // text throws and is passed to convertMessenger.
                       var data = JsonConvert.DeserializeObject<List<Prize>>(response.DataAsText);

                       callbackSuccess(data);
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callBackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callBackFail("Không thể kết nối được tới máy chủ!");
                       }
                   }

               }, () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Appends telcoCode directly after ?TelcoCode= with no encoding step in this method, so
        /// "VT" produces the base URL followed by ?TelcoCode=VT. A code containing characters such
        /// as &amp; or spaces is placed into the URL as given.
        /// </summary>
        public void GetTelcoExchange(string telcoCode, Action<GetTelcoExchange> callbackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.GetTelcoExchange + "?TelcoCode=" + telcoCode;
            GET(url, true,
                response =>
                {
                    try
                    {
                        // GetTelcoExchange is both this method's name and the reply type. The body
                        // must deserialize into one such object, and a JSON null becomes a null
                        // argument to callbackSuccess.
                        var getTelcoExchange = JsonConvert.DeserializeObject<GetTelcoExchange>(response.DataAsText);
                       
                        callbackSuccess(getTelcoExchange);
                    }

                    catch
                    {
                        if (!String.IsNullOrEmpty(response.DataAsText))
                        {
                            callBackFail(convertMessenger(response.DataAsText));
                        }
                        else
                        {
                            callBackFail("Không thể kết nối được tới máy chủ!");
                        }
                    }
                }, () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Submits a card's type, serial and code together with the captcha pair and orderType. The
        /// reply leads to one of three outcomes: HTTP 200 with ResponseStatus above zero calls
        /// callbackSucess; otherwise a non-empty Descripton from the server becomes the failure
        /// text; otherwise a fixed message says the transaction is suspect or still being
        /// processed.
        /// </summary>
        public void Topup(string cardType, string seriCode, string cardCode, string usercaptcha, int orderType, Action callbackSucess, Action<string> callBackFail)
        {
            var url = _manager.DomainInfo.NewTopupUrl;
            var parameter = new Hashtable();
            parameter.Add("cardType", cardType);
            parameter.Add("seriCode", seriCode);
            parameter.Add("cardCode", cardCode);
            parameter.Add("verify", _captcha);
            parameter.Add("captcha", usercaptcha);
            parameter.Add("orderType", orderType);

            POST(url, parameter, true, (response =>
              {
                  try
                  {
                      var upCard = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);


                      // ResponseStatus must be strictly positive here, so a value of 0 with status
                      // 200 falls through to the Descripton branch. For example, ResponseStatus 0
                      // with Descripton "Wrong code" fails with "Wrong code". A JSON null body
                      // leaves upCard null, and the property access then throws into the catch.
                      if (response.StatusCode == 200 && upCard.ResponseStatus > 0)
                      {
                          callbackSucess();
                      }
                      else if(!string.IsNullOrEmpty(upCard.Descripton))
                      {
                        
                          callBackFail(upCard.Descripton);
                      }
                      else
                      {
                          callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!");
                      }
                  }
                  catch
                  {
                      // The catch also covers bodies that are not a ResponseModel. An empty body
                      // reports the suspect-or-processing message, the same text as the branch
                      // above that has no Descripton.
                      if (!String.IsNullOrEmpty(response.DataAsText))
                      {
                          callBackFail(convertMessenger(response.DataAsText));
                      }
                      else
                      {
                          callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!");
                      }
                  }
              }), () =>
              {

                  Debug.Log("giao dich nghi vấn hoặc giao dịch đang được xử lý!");
                  
              });
        }

        /// <summary>
        /// Loads the shop product list with a GET from _manager.DomainInfo; the body must be a JSON
        /// array of Product, and an empty array reaches callbackSuccess as an empty list.
        /// </summary>
        public void GetProduct(Action<List<Product>> callbackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.GetProductList;
            GET(url, true, response =>
            {
                try
                {
                    var products = JsonConvert.DeserializeObject<List<Product>>(response.DataAsText);
                    
                    callbackSuccess(products);
                }

                catch
                {
                    if (!String.IsNullOrEmpty(response.DataAsText))
                    {
                        callBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }, () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Loads the bank list with the same array rules as GetProduct; zero banks is a success
        /// with an empty list, not a failure.
        /// </summary>
        public void GetListBank(Action<List<BankInfo>> callbackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.GetListBank;
            GET(url, true, response =>
            {
                try
                {
                    var listBanInfos = JsonConvert.DeserializeObject<List<BankInfo>>(response.DataAsText);
                    
                    callbackSuccess(listBanInfos);
                }

                catch
                {
                    if (!String.IsNullOrEmpty(response.DataAsText))
                    {
                        callBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }, () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Starts a bank top-up by posting the bank code, the amount and the captcha pair, with
        /// orderType fixed at 2. On a parsed reply, the server's Message string goes to
        /// callbackSuccess and no status field is checked.
        /// </summary>
        public void BankTopup(string bankCode, string amount,string captcha, Action<string> callbackSuccess, Action<string> callBackFail)
        {
            string url = _manager.DomainInfo.BankTopup;
            var par = new Hashtable
            {
                {"BankCode", bankCode},
                {"amount", amount},
                {"captcha", captcha},
                {"orderType", 2},
                {"verify", _captcha}
            };
            POST(url, par, true, response =>
            {
                try
                {
                    // A JSON null body gives a null responseModel, so reading Message throws and
                    // the catch turns the reply into a failure.
                    var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                    
                    callbackSuccess(responseModel.Message);
                }

                catch
                {
                    if (!String.IsNullOrEmpty(response.DataAsText))
                    {
                        callBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }, () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Asks the server for the price of a quantity of a product and returns PriceBuyCard.Money
        /// as a long. productID is parsed with int.Parse before any request, so "12" becomes 12,
        /// but "abc" throws FormatException straight to the caller and neither delegate runs.
        /// quantity is sent as the raw string.
        /// </summary>
        public void GetPrice(string productID, string quantity, Action<long> callbackSuccess, Action<string> callBackFail)
        {

            var par = new Hashtable { { "productId", int.Parse(productID) }, { "quantity", quantity } };
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.GetCardValueUrl;
            POST(url, par, true, (response =>
            {
                try
                {
                    // Only the Money field of PriceBuyCard is used; a null model throws on this
                    // access and the catch handles it.
                    var resultDataBuyCard = JsonConvert.DeserializeObject<PriceBuyCard>(response.DataAsText);

                    callbackSuccess(resultDataBuyCard.Money);

                }
                catch
                {
                    if (!String.IsNullOrEmpty(response.DataAsText))
                    {
                        callBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }),
       () => callBackFail("Không thể kết nối được tới máy chủ!"));


        }

        /// <summary>
        /// Places a purchase. quantity is parsed with int.Parse before the request, so "2" is sent
        /// as 2 and non-numeric text throws to the caller before any network call, while productID
        /// stays a string, the reverse of GetPrice. Success needs HTTP 200 and a ResponseStatus of
        /// zero or above, and the whole BuyItemModel is handed to callbackSucess.
        /// </summary>
        public void BuyItem(string productID, string quantity, string userCaptcha, Action<BuyItemModel> callbackSucess, Action<string> callBackFail)
        {
            var par = new Hashtable();
            par.Add("productID", productID);
            par.Add("quantity", int.Parse(quantity));
            par.Add("verify", _captcha);
            par.Add("captcha", userCaptcha);
            Debug.Log(par);
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.BuyItemUrl;
            POST(url, par, true, (response =>
              {
                  try
                  {
                      var buyItemModel = JsonConvert.DeserializeObject<BuyItemModel>(response.DataAsText);

                      // Unlike in Topup, zero counts as success here: ResponseStatus 0 with status
                      // 200 calls callbackSucess, while -1 gives the generic try-again message
                      // whatever text the server sent.
                      if (response.StatusCode == 200 && buyItemModel.ResponseStatus >= 0)
                      {
                          callbackSucess(buyItemModel);
                      }
                      else
                      {

                          callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                      }
                  }
                  catch
                  {
                      if (!String.IsNullOrEmpty(response.DataAsText))
                      {
                          callBackFail(convertMessenger(response.DataAsText));
                      }
                      else
                      {
                          callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                      }
                  }


              }), () =>
              {

                  // A transport failure here uses its own message asking the player to try the
                  // server again later, not the usual cannot-connect text.
                  callBackFail("Không thể kết nối với server, vui lòng thử lại sau!");
              }
              );
        }

        /// <summary>
        /// Confirms a purchase by posting an OTP and its type to the URL in
        /// GameManager.GameConfig.DomainConfig. The reply succeeds only when its CardInfo list has
        /// at least one entry; a missing CardInfo makes Count throw, which routes the body through
        /// convertMessenger.
        /// </summary>
        public void ConfirmBuyItem(string otp, string otpType, Action<BuyCardResponse> callbackSuccess, Action<string> callBackFail)
        {
            var par = new Hashtable();
            par.Add("otp", otp);
            par.Add("OtpType", otpType);
            var url = GameManager.GameConfig.DomainConfig.ConfirmBuyItem;
            POST(url, par, true, (response =>
            {
                try
                {
                    var resultBuyItem = JsonConvert.DeserializeObject<BuyCardResponse>(response.DataAsText);

                    // For example, a reply with two cards in CardInfo calls callbackSuccess with
                    // the full BuyCardResponse, and an empty list gives the generic try-again
                    // message.
                    if (resultBuyItem.CardInfo.Count >= 1)
                    {
                        callbackSuccess(resultBuyItem);

                    }
                    else
                    {

                        callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                    }

                }
                catch
                {
                    if (!String.IsNullOrEmpty(response.DataAsText))
                    {
                        callBackFail(convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        callBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }),
              () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Converts Normelor to coin in a single step. The OTP fields are fixed: type 1 with an empty
        /// code.
        /// </summary>
        public void TransferNormelorToCoin(string normelor, string userCaptcha, Action<TranferNormelorToCoinModel> callBackSuccess, Action<string> callBackFail)
        {
            // normelor is forwarded as the caller's string; unlike in the transfer methods, it is
            // not parsed here, so format checks are left to the server.
            var par = new Hashtable();
            par.Add("NormelorAmount", normelor);
            par.Add("captcha", userCaptcha);
            par.Add("OtpType", 1);
            par.Add("otp", string.Empty);
            par.Add("verify", _captcha);
            var url = GameManager.GameConfig.DomainConfig.TransferNormelorToCoin;
            POST(url, par, true, (response =>
               {
                   try
                   {
                       var tranferNormelorToCoinModel = JsonConvert.DeserializeObject<TranferNormelorToCoinModel>(response.DataAsText);

                       // Only ResponseStatus is checked, not the HTTP status code; any value of
                       // zero or above, including 0, counts as success, and the whole model is
                       // returned.
                       if (tranferNormelorToCoinModel.ResponseStatus >= 0)
                       {
                           callBackSuccess(tranferNormelorToCoinModel);
                       }
                       else
                       {
                           callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                       }
                   }
                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callBackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callBackFail("Không thể kết nối được tới máy chủ!");
                       }
                   }
               }),
              () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        #region TranferConfirm

        /// <summary>
        /// Confirms an account transfer with the OTP and its type and returns the new Balance. Only
        /// a positive Balance reaches callBackSuccess; a Balance of exactly 0 goes to callbackFail
        /// with the generic try-again message.
        /// </summary>
        public void TranferAccountConfirm(string otp, string otpType, Action<long> callBackSuccess, Action<string> callbackFail)
        {
            var par = new Hashtable();
            par.Add("otp", otp);
            par.Add("OtpType", otpType);

            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.TranferAccountConfirm;
            POST(url, par, true,
               response =>
               {
                   try
                   {
                       // ResponseModel is shared by the transfer, confirm and check calls, and
                       // each reads different fields: Balance here, Balance and ZDO, Respose and
                       // ReceiveAmount, AccountID, or NormelorBalance.
                       var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                       if (responseModel.Balance > 0)
                       {
                           callBackSuccess(responseModel.Balance);
                       }

                       else
                       {
                           callbackFail("Có lỗi xảy ra vui lòng thử lại sau!");

                       }
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callbackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callbackFail("Không thể kết nối được tới máy chủ!");
                       }
                   }

               }, () => callbackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Confirms a Zdo transfer. Success needs a Balance of zero or above and a ZDO strictly
        /// above zero, and passes both values with Balance first. For example, Balance 0 with ZDO
        /// 50 calls callBackSuccess(0, 50), while ZDO 0 fails with the generic message.
        /// </summary>
        public void TranferZdoConfirm(string otp, string otpType,
            Action<long, long> callBackSuccess, Action<string> callbackFail)
        {
            var par = new Hashtable();
            par.Add("otp", otp);
            par.Add("OtpType", otpType);

            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.TranferZdoConfirm;
            POST(url, par, true,
               response =>
               {
                   try
                   {
                       var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                       if (responseModel.Balance >= 0 && responseModel.ZDO > 0)
                       {
                           callBackSuccess(responseModel.Balance, responseModel.ZDO);
                       }

                       else
                       {
                           callbackFail("Có lỗi xảy ra vui lòng thử lại sau!");

                       }
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callbackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callbackFail("Không thể kết nối được tới máy chủ!");
                       }
                   }

               }, () => callbackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Confirms a Pen transfer and returns the reply's Respose and ReceiveAmount in that order.
        /// Respose must be zero or above and ReceiveAmount above zero; for example, Respose 3 with
        /// ReceiveAmount 100 gives callBackSuccess(3, 100).
        /// </summary>
        public void TranferPenConfirm(string otp, string otpType,
          Action<long, long> callBackSuccess, Action<string> callbackFail)
        {
            var par = new Hashtable();
            par.Add("otp", otp);
            par.Add("OtpType", otpType);

            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.TranferPenConfirm;
            POST(url, par, true,
               response =>
               {
                   try
                   {
                       var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                       if (responseModel.Respose >= 0 && responseModel.ReceiveAmount > 0)
                       {
                           callBackSuccess(responseModel.Respose, responseModel.ReceiveAmount);
                       }

                       else
                       {
                           callbackFail("Có lỗi xảy ra vui lòng thử lại sau!");

                       }
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callbackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callbackFail("Không thể kết nối được tới máy chủ!");
                       }
                   }

               }, () => callbackFail("Không thể kết nối được tới máy chủ!"));
        }

        #endregion

        #region CheckAccount

        /// <summary>
        /// Asks the server whether a user name exists for account transfers. Any AccountID above
        /// zero counts as found; 0 or a negative ID fails with the account-does-not-exist message.
        /// The ID itself is not passed on to the caller.
        /// </summary>
        public void checkAccountExit(string userName, Action callBackSuccess, Action<string> callBackFail)
        {
            var par = new Hashtable();
            par.Add("UserName", userName);
            var url = GameManager.GameConfig.DomainConfig.CheckAccountExist;
            POST(url, par, true,
               response =>
               {
                   try
                   {
                       var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                       if (responseModel.AccountID > 0)
                       {
                           callBackSuccess();
                       }

                       else
                       {
                           callBackFail("Tài khoản không tồn tại!");

                       }
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callBackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callBackFail("Không thể kết nối được tới máy chủ!");
                       }
                   }

               }, () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Runs the same check as checkAccountExit against the Zdo account-check URL from
        /// DomainConfig; only the URL differs.
        /// </summary>
        public void CheckAccountZdo(string userName, Action callBackSuccess, Action<string> callBackFail)
        {
            var par = new Hashtable();
            par.Add("UserName", userName);
            var url = GameManager.GameConfig.DomainConfig.CheckAccountZdo;
            POST(url, par, true,
               response =>
               {
                   try
                   {
                       var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                       if (responseModel.AccountID > 0)
                       {
                           callBackSuccess();
                       }

                       else
                       {
                           callBackFail("Tài khoản không tồn tại!");

                       }
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callBackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callBackFail("Không thể kết nối được tới máy chủ!");
                       }
                   }

               }, () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        /// <summary>
        /// Runs the same check as checkAccountExit against the Pen account-check URL; the reply
        /// rules are identical.
        /// </summary>
        public void CheckAccountPen(string userName, Action callBackSuccess, Action<string> callBackFail)
        {
            var par = new Hashtable();
            par.Add("UserName", userName);
            var url = GameManager.GameConfig.DomainConfig.CheckAccountPen;
            POST(url, par, true,
               response =>
               {
                   try
                   {
                       var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                       if (responseModel.AccountID > 0)
                       {
                           callBackSuccess();
                       }

                       else
                       {
                           callBackFail("Tài khoản không tồn tại!");

                       }
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callBackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callBackFail("Không thể kết nối được tới máy chủ!");
                       }
                   }

               }, () => callBackFail("Không thể kết nối được tới máy chủ!"));
        }

        #endregion

        #region Tranfer

        /// <summary>
        /// Transfers balance to another account. Success needs HTTP 200 and a positive NormelorBalance
        /// in the reply.
        /// </summary>
        public void TranferAccount(string userName, string amount, string reason, string userCaptcha, Action callbackSuccess, Action<string> callBackFail)
        {
            var par = new Hashtable();
            par.Add("userName", userName);
            // amount is parsed with int.Parse here, before the POST, so "500" is sent as 500.
            // "5.5" throws FormatException and a value above int.MaxValue throws
            // OverflowException, both to the caller, and neither delegate runs.
            par.Add("amount", int.Parse(amount));
            par.Add("reason", reason);
            par.Add("captcha", userCaptcha);
            par.Add("verify", _captcha);

            var url = GameManager.GameConfig.DomainConfig.TranferAccount;
            POST(url, par, true,
               response =>
               {
                   try
                   {
                       var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                       // A NormelorBalance of zero after the transfer is treated as failure.
                       if (response.StatusCode == 200 && responseModel.NormelorBalance > 0)
                       {
                           callbackSuccess();
                       }
                       else if(!string.IsNullOrEmpty(response.DataAsText))
                       {

                           // When the reply parses but the check fails and the body is non-empty,
                           // the whole body, not a field of it, goes through convertMessenger, so
                           // the server's raw reply decides the failure text.
                           callBackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callBackFail("Không thể kết nối được tới máy chủ!");
                       }
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callBackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           
                           // An empty body after an exception reports the suspect-or-processing
                           // message, the same text the transport-failure handler below uses.
                           callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!");
                       }
                   }
               },
               () =>
               {
                   
                   // Transport failures here also use the suspect-or-processing message, while the
                   // confirm and check calls use the cannot-connect text.
                   callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!");
               });
        }

        /// <summary>
        /// Sends a Zdo transfer with the same fields as TranferAccount. Success needs a positive
        /// NormelorBalance and HTTP 200, and any other parsed reply gives the generic try-again
        /// message without reading the body. amount goes through int.Parse first, so a non-integer
        /// throws before the request.
        /// </summary>
        public void TranferZdo(string userName, string amount, string reason, string userCaptcha, Action callbackSuccess, Action<string> callBackFail)
        {
            var par = new Hashtable();
            par.Add("userName", userName);
            par.Add("amount", int.Parse(amount));
            par.Add("reason", reason);
            par.Add("captcha", userCaptcha);
            par.Add("verify", _captcha);

            var url = GameManager.GameConfig.DomainConfig.TranferZdo;
            POST(url, par, true,
               response =>
               {
                   try
                   {
                       var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                       // NormelorBalance is read before the status code, so a null model throws
                       // into the catch before the status code is examined.
                       if (responseModel.NormelorBalance > 0 && response.StatusCode == 200)
                       {
                           callbackSuccess();
                       }
                       else
                       {
                           callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                       }
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callBackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                       }
                   }
               },
               () =>
               {
                   callBackFail("Không thể kết nối được tới máy chủ!");
               });
        }

        /// <summary>
        /// Sends a Pen transfer with the TranferAccount fields plus sid fixed at 1002; the reply
        /// rules match TranferZdo. amount is parsed with int.Parse before the request, so a
        /// non-integer throws to the caller.
        /// </summary>
        public void TranferPen(string userName, string amount, string reason, string userCaptcha, Action callbackSuccess, Action<string> callBackFail)
        {
            var par = new Hashtable();
            par.Add("userName", userName);
            par.Add("amount", int.Parse(amount));
            par.Add("reason", reason);
            par.Add("captcha", userCaptcha);
            par.Add("verify", _captcha);
            // sid is the only field that differs from the Zdo request, and its value is a constant
            // in this method.
            par.Add("sid", 1002);

            var url = GameManager.GameConfig.DomainConfig.TranferPen;
            POST(url, par, true,
               response =>
               {
                   try
                   {
                       var responseModel = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);

                       // Success needs a positive NormelorBalance and HTTP 200. Any other reply gives
                       // the generic error.
                       if (responseModel.NormelorBalance > 0 && response.StatusCode == 200)
                       {
                           callbackSuccess();
                       }
                       else
                       {
                           callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                       }
                   }

                   catch
                   {
                       if (!String.IsNullOrEmpty(response.DataAsText))
                       {
                           callBackFail(convertMessenger(response.DataAsText));
                       }
                       else
                       {
                           callBackFail("Có lỗi xảy ra vui lòng thử lại sau!");
                       }
                   }
               },
               () =>
               {
                   // A transport failure gives the cannot-connect message, while the parse-failure
                   // path above uses the generic try-again text for an empty body.
                   callBackFail("Không thể kết nối được tới máy chủ!");
               });
        }
        #endregion
        #endregion
    }
}
