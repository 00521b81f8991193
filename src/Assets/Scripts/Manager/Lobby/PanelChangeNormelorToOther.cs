using UnityEngine;

/// <summary>
/// The panel that changes Normelor into another portal's money; PanelTieu opens it for Zdo or for Pen.
/// </summary>
public class PanelChangeNormelorToOther : MonoBehaviour
{
    public enum KindMoney
    {
        ZDO,
        PEN
    }

    public KindMoney Kind;

    public void LoadUI(KindMoney kind)
    {
        Kind = kind;
    }
}
