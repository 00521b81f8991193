using UnityEngine;

/// <summary>The Tai Xiu game as the chat hub reaches it: its chat panel.</summary>
public class TaiXiuManager : BSingleton<TaiXiuManager>
{
    public TaixiuChatManager chatManager;
}
