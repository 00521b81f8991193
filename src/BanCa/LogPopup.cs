/*
 * A popup type that adds nothing to BasePopup beyond an empty constructor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class LogPopup : BasePopup
    {
       

        public LogPopup()
        {
        }
    }
}
