/*
 * Connects the client to the chat SignalR hub and routes what the server pushes into the UI. Init
 * reads the hub URL from the domain info, sets up the client through the base class and then
 * registers the server-event handlers in ClientListener. Once connected (InitDone) or reconnected,
 * it joins a fixed channel plus the current game's channel when one is set. Incoming chat is
 * routed by channel id: "game_taixiu" goes to the TaiXiu chat, "all_world" to the world list and
 * any other id to the room list. Notifications with a GameID above 1000 also refresh jackpot info
 * and show a win banner in whichever game manager is current.
 */
using System.Collections.Generic;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.MauBinh;
using Assets.Scripts.Manager.Tala;
using Assets.Scripts.Manager.ThreeCard;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Chat;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using Newtonsoft.Json.Linq;
using DraleTiaPlugin;
using DraleTiaPlugin.Hubs;
using UnityEngine;

namespace Assets.Scripts.Server
{
    public class ChatHub : BaseHub
    {
        /// <summary>
        /// Passes the hub name "chatHub" to the base; Init later hands it to InitClient as
        /// base.Name.
        /// </summary>
        public ChatHub():base("chatHub")
        {
        }
        public override void Init()
        {
            var url = GameManager.Instance.DomainInfo.ChatHubUrl;
            // An empty or missing URL marks the hub as not initialized and stops here, so no
            // client is set up and UnregisterChat will skip its call because it checks IsInit.
            if (string.IsNullOrEmpty(url))
            {
                base.IsInit = false;
                return;
            }

            // Returning early when already initialized keeps a second Init from setting up another
            // client or registering every handler again.
            if (base.IsInit)
            {
                return;
            }

            // ClientListener runs only on this path, right after InitClient, so handlers are added
            // once per successful Init.
            base.InitClient(base.Name, url, GameManager.Instance.Connector.AuthenCookie, this);
            ClientListener();
        }

        public override void InitDone()
        {
            // Joins the fixed shared channel first, then the channel stored for the current game
            // if any; OnReconnected repeats the same two steps so both subscriptions are restored
            // after a reconnect.
            RegisterChat("802972a5-8428-d8ba-2047-84221b7d2210");
            if (!string.IsNullOrEmpty(GameManager.Instance.ChatChannelCurGame))
            {
                RegisterChat(GameManager.Instance.ChatChannelCurGame);
            }
        }

        public override void OnReconnected()
        {
            // ChatChannelCurGame is read at this moment, so the channel joined is that of the game
            // current at reconnect time, not at first connect.
            RegisterChat("802972a5-8428-d8ba-2047-84221b7d2210");
            if (!string.IsNullOrEmpty(GameManager.Instance.ChatChannelCurGame))
            {
                RegisterChat(GameManager.Instance.ChatChannelCurGame);
            }
        }

        public override void OnMessageServer(MessageObj messageObj, int timeOut = 3)
        {
            // Hides any loading indicator before showing the server message so a pending request's
            // spinner does not stay up; the text is mapped from the code and parameters and shown
            // for timeOut, 3 by default.
            GameManager.Instance.HideLoading();
            GameManager.Instance.ShowMessage(
                Utils.MappingMessage(messageObj.Code, messageObj.Prms, messageObj.Content), timeOut);
        }

        private void ClientListener()
        {
            // Only the first message in the list is shown and an empty list is ignored; the sender
            // name is built by Utils.MakeNickNameColor from v, n and a, and the text by
            // Utils.ReplaceMessage from v and c.
            On<List<ChatMessage>>("receiveMessage", (chatMessages) =>
            {
                if (chatMessages.Count < 1)
                {
                    return;
                }
                ChatMessage chatMessage = chatMessages[0];
                if (chatMessage.i == "game_taixiu")
                {
                    // TaiXiu messages are dropped when its manager is missing or its object is
                    // inactive in the hierarchy; they are not kept for later.
                    if (TaiXiuManager.Instance && TaiXiuManager.Instance.gameObject.activeInHierarchy)
                    {
                        TaiXiuManager.Instance.chatManager.AddInputMessage(Utils.MakeNickNameColor(chatMessage.v, chatMessage.n, chatMessage.a), Utils.ReplaceMessage(chatMessage.v, chatMessage.c));
                    }
                }
                else if (chatMessage.i == "all_world")
                {
                    // The bool passed to AddInputMessage is true for the world channel and false
                    // for every other non-TaiXiu channel, which is how room chat is told apart
                    // from world chat.
                    if (ChooseRoomManager.Instance.ChatContend && ChooseRoomManager.Instance.ChatContend.gameObject.activeInHierarchy)
                    {
                        ChooseRoomManager.Instance.ChatContend.AddInputMessage(true, Utils.MakeNickNameColor(chatMessage.v, chatMessage.n, chatMessage.a), Utils.ReplaceMessage(chatMessage.v, chatMessage.c));
                    }
                }
                else
                {
                    if (ChooseRoomManager.Instance.ChatContend && ChooseRoomManager.Instance.ChatContend.gameObject.activeInHierarchy)
                    {
                        ChooseRoomManager.Instance.ChatContend.AddInputMessage(false, Utils.MakeNickNameColor(chatMessage.v, chatMessage.n, chatMessage.a), Utils.ReplaceMessage(chatMessage.v, chatMessage.c));
                    }
                }
            });

            // System messages go to the room side (false), with the numeric type converted to a
            // string in the name position; for example type 2 shows as "2".
            On<string, int>("systemMessage", (text, type) =>
            {
                if (ChooseRoomManager.Instance.ChatContend && ChooseRoomManager.Instance.ChatContend.gameObject.activeInHierarchy)
                {
                    ChooseRoomManager.Instance.ChatContend.AddInputMessage(false, type.ToString(), text);
                }
            });

            On<List<NotifyModel>>("notifyMessage", (notify) =>
            {
                // The whole list goes to the header notifier when it exists, whatever the GameID
                // values.
                if (NotifyHeaderManager.Instance != null)
                {
                    NotifyHeaderManager.Instance.GetNotify(notify);
                }
                // Find returns the first notification with GameID above 1000, so when several
                // qualify only the first is shown; for GameIDs 5, 1002 and 1010 the 1002 entry is
                // picked.
                var m = notify.Find(x => x.GameID > 1000);
                if (m != null)
                {
                    // Jackpot info is refreshed for any qualifying notification, even when the
                    // current game has no case below.
                    GameManager.Instance.GetJackpotInfo();

                    // Games sharing a manager are grouped: BaCay and BaiCao use ThreeCardManager,
                    // and the solo variants of TLMN and SamLoc use the same manager as the regular
                    // ones; any game not listed gets no banner.
                    switch (GameManager.Instance.CurGame)
                    {
                        case GameManager.EGame.Lieng:
                            if (LiengManager.Instance != null)
                            {
                                LiengManager.Instance.ShowWinJacpot(m.Message);
                            }
                            break;
                        case GameManager.EGame.XiTo:
                            if (XiToManager.Instance != null)
                            {
                                XiToManager.Instance.ShowWinJacpot(m.Message);
                            }
                            break;
                        case GameManager.EGame.BaCay:
                        case GameManager.EGame.BaiCao:
                            if (ThreeCardManager.Instance != null)
                            {
                                ThreeCardManager.Instance.ShowWinJacpot(m.Message);
                            }
                            break;
                        case GameManager.EGame.Tala:
                            if (TalaNewManager.Instance != null)
                            {
                                TalaNewManager.Instance.ShowWinJacpot(m.Message);
                            }
                            break;

                        case GameManager.EGame.XocXoc:
                            if (XocXocManager.Instance != null)
                            {
                                XocXocManager.Instance.ShowWinJacpot(m.Message);
                            }
                            break;

                        case GameManager.EGame.TLMN:
                        case GameManager.EGame.TLMNSolo:
                            if (TLMNManager.Instance != null)
                            {
                                TLMNManager.Instance.ShowWinJacpot(m.Message);
                            }
                            break;

                        case GameManager.EGame.SamLoc:
                        case GameManager.EGame.SamLocSolo:
                            if (SamLocManager.Instance != null)
                            {
                                SamLocManager.Instance.ShowWinJacpot(m.Message);
                            }
                            break;

                        case GameManager.EGame.MauBinh:
                            if (MauBinhNewManager.Instance != null)
                            {
                                MauBinhNewManager.Instance.ShowWinJacpot(m.Message);
                            }
                            break;
                    }
                }
            });

            // Loads channel history: the channel is taken from the first message's i field, and
            // the matching list is cleared once, at index 0, before messages are added.
            On<List<ChatMessage>>("listLastMessages", (messages) =>
            {
                if (messages.Count == 0)
                {
                    return;
                }
                if (messages[0].i == "game_taixiu")
                {
                    StartCoroutine(TaiXiuManager.Instance.chatManager.StartInputMessage(messages));
                }
                else
                {
                    for (int i = 0; i < messages.Count; i++)
                    {
                        if (i == 0)
                        {
                            if (messages[0].i == "all_world")
                            {
                                ChatContend.Instance.theWorldChatContend.Clear();
                            }
                            else
                            {
                                ChatContend.Instance.theRoomChatContend.Clear();
                            }
                        }

                        var chatContend = new ChatContend.chatMessageContend
                        {
                            contend = Utils.ReplaceMessage(messages[i].v, messages[i].c),
                            name = Utils.MakeNickNameColor(messages[i].v, messages[i].n, messages[i].a)
                        };

                        // Each message is placed by its own i, so in a mixed list a non-world
                        // message still goes to the room list, while only the list chosen by the
                        // first message was cleared.
                        if (messages[i].i == "all_world")
                        {
                            ChatContend.Instance.theWorldChatContend.Add(chatContend);
                        }
                        else
                        {
                            ChatContend.Instance.theRoomChatContend.Add(chatContend);
                        }
                    }
                    // The display coroutine starts once, after the whole list has been filled.
                    StartCoroutine(ChatContend.Instance.StartInputMessage());
                }
            });

            // Same history load as above, but the channel comes from the separate channelID
            // argument, which also lets an empty list clear that channel's stored messages and its
            // visible text.
            On<List<ChatMessage>, string>("listLastMessages", (messages, channelID) =>
            {
                if (messages.Count == 0)
                {
                    if (channelID == "game_taixiu")
                    {
                        // For TaiXiu the chat manager clears itself; for the other channels both
                        // the stored list and the shown text are reset.
                        TaiXiuManager.Instance.chatManager.Clear();
                    }
                    else if (channelID == "all_world")
                    {
                        ChatContend.Instance.theWorldChatContend.Clear();
                        ChatContend.Instance.textchat.text = string.Empty;
                    }
                    else
                    {
                        ChatContend.Instance.theRoomChatContend.Clear();
                        ChatContend.Instance.textchat.text = string.Empty;
                    }
                    return;
                }

                if (channelID == "game_taixiu")
                {
                    StartCoroutine(TaiXiuManager.Instance.chatManager.StartInputMessage(messages));
                }
                else
                {
                    for (int i = 0; i < messages.Count; i++)
                    {
                        if (i == 0)
                        {
                            if (channelID == "all_world")
                            {
                                ChatContend.Instance.theWorldChatContend.Clear();
                            }
                            else
                            {
                                ChatContend.Instance.theRoomChatContend.Clear();
                            }
                        }

                        var chatContend = new ChatContend.chatMessageContend
                        {
                            contend = Utils.ReplaceMessage(messages[i].v, messages[i].c),
                            name = Utils.MakeNickNameColor(messages[i].v, messages[i].n, messages[i].a)
                        };

                        if (channelID == "all_world")
                        {
                            ChatContend.Instance.theWorldChatContend.Add(chatContend);
                        }
                        else
                        {
                            ChatContend.Instance.theRoomChatContend.Add(chatContend);
                        }
                    }
                    StartCoroutine(ChatContend.Instance.StartInputMessage());
                }
            });

            On<JToken>("listUserOnlines", (list) =>
            {
            });

            On<JObject>("addUserOnline", (user) =>
            {
            });

            On<JObject>("removeUserOnline", (user) =>
            {
            });
        }

        public void RegisterChat(string channelId)
        {
            // The hub's return value is turned into a string and then an int and passed to
            // OnRegisterChatDone of the TaiXiu chat (only when its object is active) or of
            // ChatContend for every other channel; a value that is not a whole number makes
            // Convert.ToInt32 throw inside the callback.
            Call("RegisterChat", (hub, originalMessage, result) =>
            {
                if (channelId == "game_taixiu")
                {
                    if (TaiXiuManager.Instance && TaiXiuManager.Instance.gameObject.activeInHierarchy)
                    {
                        TaiXiuManager.Instance.chatManager.OnRegisterChatDone(System.Convert.ToInt32(result.ReturnValue.ToString()));
                    }
                }
                else
                {
                    if (ChatContend.Instance)
                    {
                        ChatContend.Instance.OnRegisterChatDone(System.Convert.ToInt32(result.ReturnValue.ToString()));
                    }
                }
            }, channelId);
        }

        public void UnregisterChat(string channelId)
        {
            // The call is made only with a non-empty channel id and after Init succeeded;
            // otherwise nothing is sent.
            if (!string.IsNullOrEmpty(channelId) && IsInit)
            {
                Call("UnregisterChat", (hub, originalMessage, result) =>
                {

                }, channelId);
            }
        }

        public void SendMessage(string message, string channelId)
        {
            // Sends the text with its target channel id; the result is not inspected, so success
            // or failure is not reported back here.
            Call("SendMessage", (hub, originalMessage, result) =>
            {
            }, message, channelId);
        }
    }

}
