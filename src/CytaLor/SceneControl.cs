/*
 * A lazily created singleton that maps a SCENE_TYPE to a scene load. The first and game scenes
 * load through Unity's SceneManager, and the login type loads "MenuScene" through GameManager. The
 * game scene name depends on build flags, and the bundle flag is checked before the boot flag.
 */
using CytaLor;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CytaLor
{
    public class SceneControl
    {
        static SceneControl instance;
        public SceneControl()
        {
        }
        public static SceneControl _instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SceneControl();
                }
                return instance;
            }
            // The setter ignores the value, so _instance always returns the one lazily created
            // object.
            private set { }
        }

        public void LoadScene(SCENE_TYPE sceneType)
        {
            switch (sceneType)
            {
                case SCENE_TYPE.FIRST_SCENE:
                    SceneManager.LoadScene("FirstScene");
                    break;
                // Any SCENE_TYPE not listed falls through the switch and loads nothing.
                case SCENE_TYPE.LOGIN_SCENE:
                    GameManager.Instance.LoadScene("MenuScene");
                    break;
                case SCENE_TYPE.GAME_SCENE:
                    SceneManager.LoadScene(GetGameSceneName());
                    break;
            }
        }

        private string GetGameSceneName()
        {
            // If isBuildBundle and isBuildBoot are both set, "BanCaBundle" is returned.
            if (Config.isBuildBundle)
            {
                return "BanCaBundle";
            }
            else if (Config.isBuildBoot)
            {
                return "BanCaBoot";
            }
            else
            {
                return "BanCa";
            }
        }
    }
}
