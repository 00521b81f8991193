/*
 * Switches a group of buttons between a normal layout and a battle layout. Each PositiontBtn jumps
 * to its stored position for that mode, and the back button is shown only in the normal layout.
 */
using UnityEngine;

namespace CytaLor
{
    public class PositionBtnControl : MonoBehaviour
    {
        public GameObject backBtn;

        public PositiontBtn auto;
        public PositiontBtn sound;
        public PositiontBtn music;
        public PositiontBtn help;

        public void SetNormal()
        {
            backBtn.SetActive(true);
            auto.SetPositionNormal();
            sound.SetPositionNormal();
            music.SetPositionNormal();
            help.SetPositionNormal();
        }

        public void SetBattle()
        {
            backBtn.SetActive(false);
            auto.SetPositionBattle();
            sound.SetPositionBattle();
            music.SetPositionBattle();
            help.SetPositionBattle();
        }
    }
}
