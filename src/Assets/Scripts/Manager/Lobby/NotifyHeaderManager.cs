using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Chat;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The running notice under the header: the server's notices (jackpot wins, events) shown one after another.
/// </summary>
public class NotifyHeaderManager : BSingleton<NotifyHeaderManager>
{
    public Text TxtNotify;
    public float SecondsPerNotice = 8;
    private readonly Queue<string> _notices = new Queue<string>();

    public void Init()
    {
        _notices.Clear();
        if (TxtNotify != null) TxtNotify.text = string.Empty;
    }

    /// <summary>The header sits lower in the lobby than in a game.</summary>
    public void SetPosition(bool isLobby)
    {
        transform.localPosition = isLobby ? new Vector3(0, 270) : new Vector3(0, 333);
    }

    public void GetNotify(List<NotifyModel> notify)
    {
        var wasIdle = _notices.Count == 0;
        foreach (var n in notify) _notices.Enqueue(n.Message);
        if (wasIdle && _notices.Count > 0 && gameObject.activeInHierarchy) StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        while (_notices.Count > 0)
        {
            if (TxtNotify != null) TxtNotify.text = _notices.Peek();
            yield return new WaitForSeconds(SecondsPerNotice);
            _notices.Dequeue();
        }
        if (TxtNotify != null) TxtNotify.text = string.Empty;
    }
}
