/*
 * Writes the application's version code into a label once, when the component starts.
 */
namespace CytaLor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class VersionDisplay : MonoBehaviour {

        public Text label;

        // Use this for initialization
        void Start () {
            label.text = MainApplication.getInst().GetVersionCode();
        }

    }
}
