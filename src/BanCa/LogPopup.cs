using UnityEngine;
using UnityEngine.UI;

namespace BanCa
{
    /// <summary>
    /// Empty popup whose behaviour comes entirely from BasePopup.
    /// </summary>
    public class LogPopup : BasePopup
    {
       

        public LogPopup()
        {
        }
    }
}
