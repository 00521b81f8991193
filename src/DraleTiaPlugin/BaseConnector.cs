using System;
using System.Collections;
using BestHTTP;
using BestHTTP.Cookies;
using UnityEngine;

namespace DraleTiaPlugin.Connector
{
    /// <summary>
    /// The web client under Connector: form POSTs and GETs with the success and failure callbacks, and
    /// the session cookie. The failure callback runs only when no response arrives; any answer from the
    /// server, whatever its status, goes to the success callback.
    /// </summary>
    public class BaseConnector : MonoBehaviour
    {
        public string AuthenCookieName = ".localhost";
        public string AuthenCookieDomain;
        public Cookie AuthenCookie;
        public bool IsLogin;

        /// <summary>
        /// Keeps the session cookie of a response; a response that carries it marks the client logged in.
        /// </summary>
        public void SetCookie(HTTPResponse response)
        {
            if (response == null) return;
            foreach (var cookie in response.Cookies)
            {
                if (cookie.Name != AuthenCookieName) continue;
                AuthenCookie = cookie;
                IsLogin = !string.IsNullOrEmpty(cookie.Value);
            }
        }

        public void POST(string url, Hashtable form, bool isUseCookie, Action<HTTPResponse> success, Action fail = null)
        {
            var request = Create(url, HTTPMethods.Post, isUseCookie, success, fail);
            if (form != null)
            {
                foreach (DictionaryEntry field in form)
                {
                    request.AddField(field.Key.ToString(), field.Value == null ? string.Empty : field.Value.ToString());
                }
            }
            request.Send();
        }

        public void GET(string url, bool isUseCookie, Action<HTTPResponse> success, Action fail = null)
        {
            Create(url, HTTPMethods.Get, isUseCookie, success, fail).Send();
        }

        /// <summary>
        /// The GET of the fish games' APIs, whose addresses come from their own config.
        /// </summary>
        public void GETS(string url, bool isUseCookie, Action<HTTPResponse> success, Action fail = null)
        {
            GET(url, isUseCookie, success, fail);
        }

        private HTTPRequest Create(string url, HTTPMethods method, bool isUseCookie, Action<HTTPResponse> success, Action fail)
        {
            var request = new HTTPRequest(new Uri(url), method, (req, response) =>
            {
                if (response == null)
                {
                    Debug.Log("Request failed: " + url + (req.Exception != null ? " " + req.Exception.Message : string.Empty));
                    if (fail != null) fail();
                    return;
                }
                success(response);
            });
            if (isUseCookie && AuthenCookie != null && !string.IsNullOrEmpty(AuthenCookie.Value))
            {
                request.Cookies.Add(AuthenCookie);
            }
            return request;
        }
    }
}
