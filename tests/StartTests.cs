/*
 * Checks how the game starts against the in-process test server. The first test waits for the
 * config to load, then compares the manager's settings, URLs, purchase entries and connector with
 * what the server sent. The second test loads a scene and checks that the manager survives it
 * while a second manager made later is removed. Each test builds a Portal in a using block, so the
 * scene and server it sets up are disposed when the test ends.
 */
using Assets.Scripts.Config;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void GameManagerStartsWithConfigAndConnector()
        {
            using (var p = new Portal())
            {
                Assert.Same(p.Scene.Game, GameManager.Instance);
                Assert.Same(GameManager.Instance, BDontDestroySingleton<GameManager>.Instance);
                // The server's settings and the bundles' versions are loaded before the config is done.
                Assert.True(Host.RunUntil(() => p.ConfigDone == 1));
                Assert.Equal(0, GameManager.GameConfig.InReview);
                Assert.True(GameManager.AssetBundleHash128.ContainsKey("vqrtourcanvas"));
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
                Assert.Equal(p.Server.BaseUrl + "LoginUrl", GameManager.Instance.DomainInfo.LoginUrl);
                Assert.Equal(p.Server.BaseUrl + "IapUrl/", GameManager.GameConfig.DomainConfig.IapUrl);
                Assert.Equal(2, GameManager.GameConfig.IapConfig.Count);
                Assert.NotNull(GameManager.Instance.Connector);
                Assert.Equal(GameManager.GameConfig.AuthenCookieName, GameManager.Instance.Connector.AuthenCookieName);
                Assert.False(GameManager.Instance.Connector.IsLogin);
            }
        }

        [Fact]
        public void GameManagerOutlivesSceneLoadsAndTheSceneCopyGoes()
        {
            using (var p = new Portal())
            {
                GameManager.Instance.LoadScene("MenuScene");
                Assert.Equal("MenuScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                // Unity's bool conversion of an object turns false once it is destroyed. So this
                // shows the manager survived the scene load while the login object did not.
                Assert.True(p.Scene.Game);
                Assert.False(p.Scene.Login);
                // A second GameManager created after the first is expected to be destroyed within
                // one host step, which leaves the singleton pointing at the scene's original
                // object.
                var again = new GameObject("GameManager").AddComponent<GameManager>();
                Host.Run(1);
                Assert.False(again);
                Assert.Same(p.Scene.Game, GameManager.Instance);
            }
        }
    }
}
