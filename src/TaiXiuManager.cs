using UnityEngine;

/// <summary>
/// The Tai Xiu panel's root, through which the chat hub reaches the panel's chat.
/// </summary>
public class TaiXiuManager : BSingleton<TaiXiuManager>
{
    public TaixiuChatManager chatManager;
}
