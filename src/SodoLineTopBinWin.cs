/*
 * Holds the text fields for one row of a top-winners list, with no logic.
 */
using Assets.Scripts.Model.SoDo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SodoLineTopBinWin : MonoBehaviour {

    public Text txtTime;
    public Text txtNickName;
    public Text txtRoom;
    public Text txtWinPrize;
    public Text txtKindWin;
}
