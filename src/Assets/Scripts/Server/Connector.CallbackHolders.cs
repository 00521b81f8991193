/*
 * Holds the static failure helpers and the small callback holder classes that Connector attaches
 * to HTTP requests. Each holder keeps the caller's delegates in fields, sometimes along with the
 * owning Connector, and its OnResponse method receives the HTTPResponse. OnResponse turns the body
 * read through DataAsText into a string, a JSON-deserialized model or an int, and passes it to a
 * stored delegate. Some holders catch parse failures and send a message to a failure delegate
 * instead, using owner.convertMessenger for a non-empty body and a fixed text for an empty one.
 * The delegate fields are called without null checks, so they must be assigned before a response
 * arrives.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Scripts.Model;
using Assets.Scripts.Model.HiLo;
using Assets.Scripts.Model.Inbox;
using Assets.Scripts.Model.LuckyWild;
using Assets.Scripts.Model.MiniPoker;
using Assets.Scripts.Model.OanTuTi;
using Assets.Scripts.Model.PhucSinh;
using Assets.Scripts.Model.SoDo;
using Assets.Scripts.Model.TaiXiu;
using Assets.Scripts.SlotsGame.Ocean.Model;
using BestHTTP;
using CytaLor;
using DarkTonic.MasterAudio;
using Newtonsoft.Json;
using Normelor.Slot.Olympia;
using Normelor.Slot.VuongQuocNormelor;
using NormelorVipPlugin.Connector;
using NormelorVipPlugin.Tool;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Server
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public partial class Connector : BaseConnector
    {

        /// <summary>
        /// Shows a fixed data-load failure message through the GameManager instance, passing 3f as
        /// ShowMessage's second argument. ShowLoadDataFailed2 to 4 have exactly the same body.
        /// </summary>
        private static void ShowLoadDataFailed1()
        {
            BDontDestroySingleton<GameManager>.Instance.ShowMessage("Lấy dữ liệu thất bại", 3f);
        }
        private static void ShowLoadDataFailed2()
        {
            BDontDestroySingleton<GameManager>.Instance.ShowMessage("Lấy dữ liệu thất bại", 3f);
        }
        private static void ShowLoadDataFailed3()
        {
            BDontDestroySingleton<GameManager>.Instance.ShowMessage("Lấy dữ liệu thất bại", 3f);
        }
        private static void ShowLoadDataFailed4()
        {
            BDontDestroySingleton<GameManager>.Instance.ShowMessage("Lấy dữ liệu thất bại", 3f);
        }
        /// <summary>
        /// Writes a fixed connection-failure line to the Unity console. LogConnectFailed2 to 14
        /// have exactly the same body, so any of them works wherever a parameterless failure action
        /// is expected.
        /// </summary>
        private static void LogConnectFailed1()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed2()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed3()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed4()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed5()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed6()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed7()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed8()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed9()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed10()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed11()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed12()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed13()
        {
            Debug.Log("Cannot connect to server!");
        }
        private static void LogConnectFailed14()
        {
            Debug.Log("Cannot connect to server!");
        }
        /// <summary>
        /// Sends the captcha failure text to AppUtils.DebugLog. LogCaptchaFailedDebug sends the
        /// same text to Debug.Log, so the two differ only in which logger receives it.
        /// </summary>
        private static void LogCaptchaFailed()
        {
            AppUtils.DebugLog("can't Get Captcha");
        }
        private static void LogCaptchaFailedDebug()
        {
            Debug.Log("can't Get Captcha");
        }

        /// <summary>
        /// Adapts a caller's Action&lt;HTTPResponse&gt; to the response handler shape. OnResponse
        /// passes the raw response on untouched, so the caller does all the parsing and status
        /// checking.
        /// </summary>
        private sealed class ResponseCallbackHolder
        {
            /// <summary>
            /// Called without a null check, so it must be assigned before the request completes; if
            /// it is null, OnResponse throws NullReferenceException.
            /// </summary>
            internal Action<HTTPResponse> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response);
            }
        }

        /// <summary>
        /// Does shared housekeeping before handing over a ResponseModel: it hides the loading
        /// indicator, stores the cookie from the response and then deserializes the body for
        /// callBack.
        /// </summary>
        private sealed class ResponseModelCallbackHolder
        {
            internal Action<ResponseModel> callBack;
            /// <summary>
            /// Used only to reach owner._manager, so it must be non-null before OnResponse runs.
            /// </summary>
            internal Connector owner;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    // Hiding the loading indicator comes first, so it is dismissed even if
                    // SetCookie or deserialization throws afterwards.
                    owner._manager.HideLoading();
                    // The cookie is stored before callBack runs, so any code in the callback
                    // already sees the updated cookie state.
                    owner._manager.Connector.SetCookie(response);
                    // A body that is not valid JSON for ResponseModel throws here and callBack is
                    // skipped. An exception thrown inside callBack itself also lands in the catch
                    // below.
                    callBack(JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText));
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged. The caller gets no callback when
                    // anything in the try block fails, so it cannot tell this failure from a
                    // response that never arrived.
                    Debug.Log(ex.Message);
                }
            }
        }

        /// <summary>
        /// Parses a captcha reply that must be a JSON array of two strings: element 0 is the
        /// captcha token and element 1 is the image encoded as Base64.
        /// </summary>
        private sealed class CaptchaCallbackHolder
        {
            internal Action<Texture2D, string> callback;
            internal Connector owner;

            internal void OnResponse(HTTPResponse response)
            {
                // A body that is not a JSON string array throws here, and an array with fewer than
                // two elements throws IndexOutOfRangeException on the next lines. Nothing in this
                // method catches either exception.
                string[] parts = JsonConvert.DeserializeObject<string[]>(response.DataAsText);
                // The token replaces any earlier value in the owning Connector's _captcha field
                // before the image is decoded, so it is stored even if decoding fails below.
                owner._captcha = parts[0];
                string imageBase64 = parts[1];
                // Convert.FromBase64String throws FormatException on invalid Base64, before any
                // texture is created or the callback is called.
                byte[] imageBytes = Convert.FromBase64String(imageBase64);
                // 86 by 40 is only the starting size, because Texture2D.LoadImage resizes the
                // texture to the dimensions of the decoded PNG or JPG.
                Texture2D texture = new Texture2D(86, 40, TextureFormat.ARGB32, false);
                // LoadImage's bool result is ignored, so the callback receives the texture whether
                // or not decoding succeeded.
                texture.LoadImage(imageBytes);
                callback(texture, owner._captcha);
            }
        }

        /// <summary>
        /// Forwards the raw body as a string with no parsing or error handling. TextCallbackHolder2
        /// to 13 and both OttTextCallbackHolder classes do the same and differ only in the name of
        /// the delegate field.
        /// </summary>
        private sealed class TextCallbackHolder1
        {
            /// <summary>
            /// Must be set before the response arrives, since OnResponse invokes it without a null
            /// check.
            /// </summary>
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        private sealed class TextCallbackHolder2
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        private sealed class TextCallbackHolder3
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        private sealed class TextCallbackHolder4
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        private sealed class TextCallbackHolder5
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        /// <summary>
        /// Deserializes a list of TaiXiu event rankings. On any failure it reports an error string
        /// through CallBackFail instead of throwing.
        /// </summary>
        private sealed class TaiXiuTopEventCallbackHolder
        {
            internal Action<List<TopEventTaiXiuModel>> CallBackSuccess;
            internal Action<string> CallBackFail;
            /// <summary>
            /// Used only on the failure path, to turn a non-empty body into a message through
            /// convertMessenger.
            /// </summary>
            internal Connector owner;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    // A malformed body throws into the catch below. An exception raised inside
                    // CallBackSuccess is caught as well, so CallBackFail can run after the success
                    // callback has already started.
                    List<TopEventTaiXiuModel> result = JsonConvert.DeserializeObject<List<TopEventTaiXiuModel>>(response.DataAsText);
                    CallBackSuccess(result);
                }
                catch
                {
                    // A non-empty body that does not parse as a ranking list is treated as a
                    // server message and converted. An empty body means there is nothing to show,
                    // so a fixed connection-error text is sent instead.
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        CallBackFail(owner.convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same try and catch pattern for the SoDo big-win model, but its failure path
        /// ignores the body and always sends one fixed text.
        /// </summary>
        private sealed class SodoBigWinCallbackHolder
        {
            internal Action<SodoBigWin> CallBackSuccess;
            internal Action<string> CallBackFail;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    // Any exception, from deserialization or from CallBackSuccess, ends in the
                    // fixed failure text below.
                    SodoBigWin result = JsonConvert.DeserializeObject<SodoBigWin>(response.DataAsText);
                    CallBackSuccess(result);
                }
                catch
                {
                    CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }
        }

        /// <summary>
        /// Uses a different fixed failure text from the other SoDo holders. It keeps no owner
        /// because the body is never converted on failure.
        /// </summary>
        private sealed class SodoAccountCallbackHolder
        {
            internal Action<SodoGetAccount> CallBackSuccess;
            internal Action<string> CallBackFail;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    SodoGetAccount result = JsonConvert.DeserializeObject<SodoGetAccount>(response.DataAsText);
                    CallBackSuccess(result);
                }
                catch
                {
                    CallBackFail("Có lỗi xảy ra, Không thể kết nối được với Server");
                }
            }
        }

        /// <summary>
        /// Deserializes the SoDo top-account list. Any exception, including one from
        /// CallBackSuccess, ends in CallBackFail with a fixed text.
        /// </summary>
        private sealed class SodoTopAccountCallbackHolder
        {
            internal Action<List<SodoTopAccountModel>> CallBackSuccess;
            internal Action<string> CallBackFail;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    List<SodoTopAccountModel> result = JsonConvert.DeserializeObject<List<SodoTopAccountModel>>(response.DataAsText);
                    CallBackSuccess(result);
                }
                catch
                {
                    CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for the SoDo statistic model; the failure text never depends on
        /// the body.
        /// </summary>
        private sealed class SodoStatisticCallbackHolder
        {
            internal Action<SodoStatisticModel> CallBackSuccess;
            internal Action<string> CallBackFail;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    SodoStatisticModel result = JsonConvert.DeserializeObject<SodoStatisticModel>(response.DataAsText);
                    CallBackSuccess(result);
                }
                catch
                {
                    CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for the SoDo history model, with the same fixed failure text as
        /// the statistic holder.
        /// </summary>
        private sealed class SodoHistoryCallbackHolder
        {
            internal Action<SodoHistoryModel> CallBackSuccess;
            internal Action<string> CallBackFail;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    SodoHistoryModel result = JsonConvert.DeserializeObject<SodoHistoryModel>(response.DataAsText);
                    CallBackSuccess(result);
                }
                catch
                {
                    CallBackFail("Không thể kết nối được tới máy chủ!");
                }
            }
        }

        private sealed class TextCallbackHolder6
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        /// <summary>
        /// Mirrors TaiXiuTopEventCallbackHolder for HiLo rankings, including the convertMessenger
        /// fallback when the body is non-empty.
        /// </summary>
        private sealed class HiLoTopEventCallbackHolder
        {
            internal Action<List<TopEventHiLoModel>> CallBackSuccess;
            internal Action<string> CallBackFail;
            internal Connector owner;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    List<TopEventHiLoModel> result = JsonConvert.DeserializeObject<List<TopEventHiLoModel>>(response.DataAsText);
                    CallBackSuccess(result);
                }
                catch
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        CallBackFail(owner.convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }
        }

        private sealed class TextCallbackHolder7
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        /// <summary>
        /// Has no try block, so a malformed body throws out of OnResponse and callBack is not
        /// called. The MiniPoker, PhucSinh, LuckyWild and Ott model holders below follow the same
        /// unguarded pattern.
        /// </summary>
        private sealed class MiniPokerTopWinnerCallbackHolder
        {
            internal Action<List<MiniPokerTopWinnerModel>> callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<MiniPokerTopWinnerModel>>(response.DataAsText));
            }
        }

        /// <summary>
        /// Deserializes MiniPoker account history entries and forwards the list directly.
        /// </summary>
        private sealed class MiniPokerHistoryCallbackHolder
        {
            internal Action<List<MiniPokerAccountHistory>> callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<MiniPokerAccountHistory>>(response.DataAsText));
            }
        }

        private sealed class TextCallbackHolder8
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        private sealed class TextCallbackHolder9
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        /// <summary>
        /// Forwards the deserialized PhucSinh top-win list as it is.
        /// </summary>
        private sealed class PhucSinhTopWinCallbackHolder
        {
            internal Action<List<PhucSinhTopWinData>> callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<PhucSinhTopWinData>>(response.DataAsText));
            }
        }

        private sealed class PhucSinhHistoryCallbackHolder
        {
            internal Action<List<PhucSinhHistoryData>> callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<PhucSinhHistoryData>>(response.DataAsText));
            }
        }

        /// <summary>
        /// Forwards LuckyWild rank entries. The matching history holder below works the same way
        /// with LWHistoryModel.
        /// </summary>
        private sealed class LuckyWildRankCallbackHolder
        {
            internal Action<List<LWRankModel>> callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<LWRankModel>>(response.DataAsText));
            }
        }

        private sealed class LuckyWildHistoryCallbackHolder
        {
            internal Action<List<LWHistoryModel>> callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<List<LWHistoryModel>>(response.DataAsText));
            }
        }

        /// <summary>
        /// OttTopAccountCallbackHolder1 and OttTopAccountCallbackHolder2 have identical bodies, and
        /// both forward a TopAccountModel list.
        /// </summary>
        private sealed class OttTopAccountCallbackHolder1
        {
            internal Action<List<TopAccountModel>> callBackSuccess;

            internal void OnResponse(HTTPResponse response)
            {
                callBackSuccess(JsonConvert.DeserializeObject<List<TopAccountModel>>(response.DataAsText));
            }
        }

        /// <summary>
        /// Forwards a single OttAccountStatitics object deserialized from the body.
        /// </summary>
        private sealed class OttStatisticCallbackHolder
        {
            internal Action<OttAccountStatitics> callBackSuccess;

            internal void OnResponse(HTTPResponse response)
            {
                callBackSuccess(JsonConvert.DeserializeObject<OttAccountStatitics>(response.DataAsText));
            }
        }

        private sealed class OttTextCallbackHolder1
        {
            internal Action<string> callBackSuccess;

            internal void OnResponse(HTTPResponse response)
            {
                callBackSuccess(response.DataAsText);
            }
        }

        private sealed class OttTopAccountCallbackHolder2
        {
            internal Action<List<TopAccountModel>> callBackSuccess;

            internal void OnResponse(HTTPResponse response)
            {
                callBackSuccess(JsonConvert.DeserializeObject<List<TopAccountModel>>(response.DataAsText));
            }
        }

        private sealed class OttTextCallbackHolder2
        {
            internal Action<string> callBackSuccess;

            internal void OnResponse(HTTPResponse response)
            {
                callBackSuccess(response.DataAsText);
            }
        }

        /// <summary>
        /// Treats the body as a plain integer: any value above 0 counts as success, and 0 or a
        /// negative value is passed to callBackFail as a code.
        /// </summary>
        private sealed class IntResultCallbackHolder
        {
            internal Action callbackSuccess;
            internal Action<int> callBackFail;

            internal void OnResponse(HTTPResponse response)
            {
                // Example: a body of "3" calls callbackSuccess, while "0" or "-2" calls
                // callBackFail with that value. int.Parse throws FormatException on an empty or
                // non-numeric body, and OverflowException for a value outside the int range;
                // nothing here catches either.
                if (int.Parse(response.DataAsText) > 0)
                {
                    callbackSuccess();
                }
                else
                {
                    callBackFail(int.Parse(response.DataAsText));
                }
            }
        }

        /// <summary>
        /// Handles an inbox reply. A non-empty body is deserialized into InboxMessage and its Pages
        /// are forwarded, while an empty body calls callback2 instead.
        /// </summary>
        private sealed class InboxCallbackHolder
        {
            internal Action<List<UserNotify>> callBack;
            internal Action callback2;

            internal void OnResponse(HTTPResponse response)
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    try
                    {
                        InboxMessage message = JsonConvert.DeserializeObject<InboxMessage>(response.DataAsText);
                        // A body of JSON null makes message null, so reading Pages throws and the
                        // empty catch swallows it. Malformed JSON and exceptions thrown from
                        // callBack are swallowed in the same way.
                        callBack(message.Pages);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Only an empty body reaches this line. A non-empty body that fails to parse
                    // calls neither delegate.
                    callback2();
                }
            }
        }

        /// <summary>
        /// Uses JsonConvert instead of int.Parse and passes the value on with no sign check.
        /// Invalid JSON throws out of OnResponse.
        /// </summary>
        private sealed class IntValueCallbackHolder
        {
            internal Action<int> callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack(JsonConvert.DeserializeObject<int>(response.DataAsText));
            }
        }

        /// <summary>
        /// Ignores the response entirely, status code included, and only signals completion.
        /// ActionCallbackHolder2 is identical.
        /// </summary>
        private sealed class ActionCallbackHolder1
        {
            internal Action callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack();
            }
        }

        private sealed class ActionCallbackHolder2
        {
            internal Action callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack();
            }
        }

        /// <summary>
        /// SlotJackpotCallbackHolder1 and SlotJackpotCallbackHolder2 both forward a deserialized
        /// jackpot list without error handling.
        /// </summary>
        private sealed class SlotJackpotCallbackHolder1
        {
            internal Action<List<SlotJackpotModel>> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<List<SlotJackpotModel>>(response.DataAsText));
            }
        }

        private sealed class SlotJackpotCallbackHolder2
        {
            internal Action<List<SlotJackpotModel>> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<List<SlotJackpotModel>>(response.DataAsText));
            }
        }

        /// <summary>
        /// Copies RegisterAppOtp from the returned AccountModel into the shared account info, then
        /// hides loading and calls Success.
        /// </summary>
        private sealed class AppOtpCallbackHolder
        {
            internal Action Success;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    AccountModel account = JsonConvert.DeserializeObject<AccountModel>(response.DataAsText);
                    // Only this one field is copied, so the rest of AccountInfo keeps its earlier
                    // values.
                    BDontDestroySingleton<GameManager>.Instance.AccountInfo.RegisterAppOtp = account.RegisterAppOtp;
                    // HideLoading runs on both the success and failure paths, so the loading
                    // indicator is never left showing after this response.
                    BDontDestroySingleton<GameManager>.Instance.HideLoading();
                    Success();
                }
                catch
                {
                    // The failure is only logged. Success is not called and the caller receives no
                    // failure signal.
                    Debug.Log("Không thể kết nối được tới máy chủ!");
                    BDontDestroySingleton<GameManager>.Instance.HideLoading();
                }
            }
        }

        private sealed class TextCallbackHolder10
        {
            internal Action<string> callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack(response.DataAsText);
            }
        }

        private sealed class TextCallbackHolder11
        {
            internal Action<string> callBack;

            internal void OnResponse(HTTPResponse response)
            {
                callBack(response.DataAsText);
            }
        }

        /// <summary>
        /// Expects the body to be a JSON string literal such as "abc" with its quotes, which is
        /// unwrapped before CallBackSuccess. StringResultCallbackHolder2 behaves identically.
        /// </summary>
        private sealed class StringResultCallbackHolder1
        {
            internal Action<string> CallBackSuccess;
            internal Action<string> CallBackFail;
            internal Connector owner;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    string result = JsonConvert.DeserializeObject<string>(response.DataAsText);
                    CallBackSuccess(result);
                }
                catch
                {
                    // Example: an unquoted plain-text body fails string deserialization, lands
                    // here and is passed through convertMessenger to CallBackFail. An empty body
                    // gets the fixed text instead.
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        CallBackFail(owner.convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }
        }

        private sealed class StringResultCallbackHolder2
        {
            internal Action<string> CallBackSuccess;
            internal Action<string> CallBackFail;
            internal Connector owner;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    string result = JsonConvert.DeserializeObject<string>(response.DataAsText);
                    CallBackSuccess(result);
                }
                catch
                {
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        CallBackFail(owner.convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        CallBackFail("Không thể kết nối được tới máy chủ!");
                    }
                }
            }
        }

        /// <summary>
        /// Decides a transaction's outcome from both the HTTP status and the deserialized
        /// ResponseModel.
        /// </summary>
        private sealed class TransactionCallbackHolder
        {
            internal Action callbackSucess;
            internal Action<string> callBackFail;
            internal Connector owner;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    ResponseModel result = JsonConvert.DeserializeObject<ResponseModel>(response.DataAsText);
                    // Success needs both conditions. Example: status 200 with ResponseStatus 1
                    // succeeds, while status 200 with ResponseStatus 0 or -1, or any status other
                    // than 200, falls through to the failure branches. A body of JSON null makes
                    // result null, so the property access throws into the catch.
                    if (response.StatusCode == 200 && result.ResponseStatus > 0)
                    {
                        callbackSucess();
                    }
                    else if (!string.IsNullOrEmpty(result.Descripton))
                    {
                        // The server's own Descripton is preferred when it is non-empty; otherwise
                        // the fixed text below is sent.
                        callBackFail(result.Descripton);
                    }
                    else
                    {
                        callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!");
                    }
                }
                catch
                {
                    // In the catch, a non-empty body goes through convertMessenger, and an empty
                    // one gets the same fixed text as the no-description case.
                    if (!string.IsNullOrEmpty(response.DataAsText))
                    {
                        callBackFail(owner.convertMessenger(response.DataAsText));
                    }
                    else
                    {
                        callBackFail("giao dich nghi vấn hoặc giao dịch đang được xử lý!");
                    }
                }
            }
        }

        private sealed class TextCallbackHolder12
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        private sealed class TextCallbackHolder13
        {
            internal Action<string> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(response.DataAsText);
            }
        }

        /// <summary>
        /// The Olympia model types are written with their full namespace because
        /// Normelor.Slot.VuongQuocNormelor, which is also imported, declares HistoryModel and
        /// StatisticModel too.
        /// </summary>
        private sealed class OlympiaHistoryCallbackHolder
        {
            internal Action<Normelor.Slot.Olympia.HistoryModel> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<Normelor.Slot.Olympia.HistoryModel>(response.DataAsText));
            }
        }

        /// <summary>
        /// Forwards the Olympia statistic model with no error handling; a malformed body throws out
        /// of OnResponse.
        /// </summary>
        private sealed class OlympiaStatisticCallbackHolder
        {
            internal Action<Normelor.Slot.Olympia.StatisticModel> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<Normelor.Slot.Olympia.StatisticModel>(response.DataAsText));
            }
        }

        /// <summary>
        /// OlympiaVinhdanhCallbackHolder1 and OlympiaVinhdanhCallbackHolder2 are identical
        /// forwarders of a VinhdanhModel list.
        /// </summary>
        private sealed class OlympiaVinhdanhCallbackHolder1
        {
            internal Action<List<VinhdanhModel>> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<List<VinhdanhModel>>(response.DataAsText));
            }
        }

        private sealed class OlympiaVinhdanhCallbackHolder2
        {
            internal Action<List<VinhdanhModel>> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<List<VinhdanhModel>>(response.DataAsText));
            }
        }

        /// <summary>
        /// Forwards the VuongQuocNormelor statistic model without a try block.
        /// VuongQuocStatisticCallbackHolder2 has the same body.
        /// </summary>
        private sealed class VuongQuocStatisticCallbackHolder1
        {
            internal Action<Normelor.Slot.VuongQuocNormelor.StatisticModel> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<Normelor.Slot.VuongQuocNormelor.StatisticModel>(response.DataAsText));
            }
        }

        /// <summary>
        /// Forwards the VuongQuocNormelor history model. VuongQuocHistoryCallbackHolder2 has the
        /// same body.
        /// </summary>
        private sealed class VuongQuocHistoryCallbackHolder1
        {
            internal Action<Normelor.Slot.VuongQuocNormelor.HistoryModel> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<Normelor.Slot.VuongQuocNormelor.HistoryModel>(response.DataAsText));
            }
        }

        /// <summary>
        /// An empty body is dropped silently and callback is never called, while a non-empty body
        /// that is not a JSON int array throws out of OnResponse.
        /// </summary>
        private sealed class IntListCallbackHolder
        {
            internal Action<List<int>> callback;

            internal void OnResponse(HTTPResponse response)
            {
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    callback(JsonConvert.DeserializeObject<List<int>>(response.DataAsText));
                }
            }
        }

        /// <summary>
        /// The list sits under the "lst" key of a JSON object. SimpleJSON extracts that node and
        /// ToString turns it back into JSON text for Newtonsoft to deserialize into
        /// VQRVinhdanhModel items.
        /// </summary>
        private sealed class OceanVinhdanhCallbackHolder
        {
            internal Action<List<VQRVinhdanhModel>> callback;

            internal void OnResponse(HTTPResponse response)
            {
                try
                {
                    // Example: a body of {"lst":[{...},{...}]} yields a two-item list. Any parse
                    // failure, and any exception from callback, is swallowed by the empty catch,
                    // so the caller is never told about it.
                    string list = JSONNode.Parse(response.DataAsText)["lst"].ToString();
                    callback(JsonConvert.DeserializeObject<List<VQRVinhdanhModel>>(list));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Forwards the deserialized statistic model with no error handling, exactly as
        /// VuongQuocStatisticCallbackHolder1 does.
        /// </summary>
        private sealed class VuongQuocStatisticCallbackHolder2
        {
            internal Action<Normelor.Slot.VuongQuocNormelor.StatisticModel> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<Normelor.Slot.VuongQuocNormelor.StatisticModel>(response.DataAsText));
            }
        }

        /// <summary>
        /// Forwards the history model with no error handling, exactly as
        /// VuongQuocHistoryCallbackHolder1 does.
        /// </summary>
        private sealed class VuongQuocHistoryCallbackHolder2
        {
            internal Action<Normelor.Slot.VuongQuocNormelor.HistoryModel> callback;

            internal void OnResponse(HTTPResponse response)
            {
                callback(JsonConvert.DeserializeObject<Normelor.Slot.VuongQuocNormelor.HistoryModel>(response.DataAsText));
            }
        }

        private sealed partial class IntListCallbackHolder2
        {
            /// <summary>
            /// Takes a list of ints, the same delegate shape as IntListCallbackHolder.callback.
            /// </summary>
            internal Action<List<int>> callback;
        }
    }
}
