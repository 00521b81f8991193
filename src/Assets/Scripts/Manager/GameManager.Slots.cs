using System.Collections;
using UnityEngine;

/// <summary>
/// The GameManager members the slot games call.
/// </summary>
public partial class GameManager
{
    /// <summary>
    /// Offers a win for sharing on Facebook (type 1 jackpot, 2 big win, 3 x8000, 4 bonus, 5 free spins).
    /// Sharing needs a Facebook sign-in, which this build does not have: the offer is only logged.
    /// </summary>
    public IEnumerator SharePhotoOnFaceBook(int type, long prize)
    {
        yield return new WaitForEndOfFrame();
        Debug.Log("Share on Facebook (type " + type + ", " + Utils.NumberGroup(prize) + "): no Facebook sign-in");
    }

    /// <summary>Leaves the game for the lobby's scene.</summary>
    public void RestartGame()
    {
        IsInLobby = true;
        LoadScene("MenuScene");
    }
}

/// <summary>
/// The kinds of win offered for sharing (SharePhotoOnFaceBook's type).
/// </summary>
public enum ShareAwardType
{
    Jackpot = 1,
    BigWin = 2,
    BigWinX8000 = 3,
    Olympia = 4,
    FreeSpin = 5
}
