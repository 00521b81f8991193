using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.AutoMiniGame;
using Assets.Scripts.Server;
using UnityEngine;

public partial class GameManager
{
    /// <summary>The auto-spin settings of the mini games, kept while their panels are closed.</summary>
    public static Dictionary<EMiniGame, AutoSlotMiniGame> AutoSlotMiniGames = new Dictionary<EMiniGame, AutoSlotMiniGame>
    {
        { EMiniGame.MiniPoker, new AutoSlotMiniGame() },
        { EMiniGame.PhucSinh, new AutoSlotMiniGame() },
        { EMiniGame.LuckyWild, new AutoSlotMiniGame() }
    };

    private LuckyWildHub _luckyWildHub;
    private Coroutine _autoLuckyWild;

    /// <summary>The Lucky Wild hub, on this persistent object.</summary>
    public LuckyWildHub LuckyWildHub
    {
        get { return _luckyWildHub ?? (_luckyWildHub = gameObject.AddComponent<LuckyWildHub>()); }
    }

    /// <summary>Lucky Wild's auto spin goes on here, one spin every 4 seconds, while its panel is gone.</summary>
    public void AutoSlotLuckyWild()
    {
        var config = AutoSlotMiniGames[EMiniGame.LuckyWild];
        if (!config.IsAutoSlot || config.AutoSpinTimes <= 0) return;
        CancelAutoLuckyWild();
        _autoLuckyWild = StartCoroutine(SpinLuckyWild(config));
    }

    public void CancelAutoLuckyWild()
    {
        if (_autoLuckyWild != null) StopCoroutine(_autoLuckyWild);
        _autoLuckyWild = null;
    }

    private IEnumerator SpinLuckyWild(AutoSlotMiniGame config)
    {
        while (config.IsAutoSlot && config.AutoSpinTimes > 0)
        {
            LuckyWildHub.LWSpin(config.BetType, config.RoomId);
            config.AutoSpinTimes--;
            yield return new WaitForSeconds(4f);
        }
        config.IsAutoSlot = false;
        _autoLuckyWild = null;
    }
}
