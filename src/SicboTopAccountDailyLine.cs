/*
 * Holds the text fields for one daily ranking row.
 */
using UnityEngine;
using UnityEngine.UI;

public class SicboTopAccountDailyLine : MonoBehaviour
{
    public Text txtTop;
    public Text txtNickName;
    public Text txtPrize;
}
