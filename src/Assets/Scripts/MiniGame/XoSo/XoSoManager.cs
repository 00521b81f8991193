using UnityEngine;

namespace Assets.Scripts.MiniGame.XoSo
{
    /// <summary>
    /// The lottery screen: its loading overlay and the bet panel's result popup, which a refused bet closes.
    /// </summary>
    public class XoSoManager : BSingleton<XoSoManager>
    {
        public GameObject Loading;
        public XoSoBetManager BetManager;
    }

    /// <summary>
    /// The lottery's bet panel.
    /// </summary>
    public class XoSoBetManager : MonoBehaviour
    {
        public GameObject PopupResult;
    }
}
