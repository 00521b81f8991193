/*
 * Shows the main player's current level from MainPlayerInfo, read on Awake and again in
 * UpdateLevelPlayer; UpdateExpPlayer only calls Init, whose body is empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class LevelPanel : MonoBehaviour
    {
        public Text levelText;
        public Slider expBar;
        public Text expNextText;

        int currentLevel;
        int currentExp;

        private void Awake()
        {
            this.currentLevel = MainPlayerInfo._instance.currentLevel;
            this.levelText.text = this.currentLevel.ToString();
            this.Init();
        }

        public void UpdateExpPlayer()
        {
            this.Init();
        }

        public void UpdateLevelPlayer()
        {
            this.currentLevel = MainPlayerInfo._instance.currentLevel;
            this.levelText.text = this.currentLevel.ToString();
        }

        void Init()
        {
        }
    }
}
