/*
 * When this object is enabled, the tournament lobby switches to multiplayer mode.
 */
using Assets.Scripts.Manager.Tournament;
using UnityEngine;

namespace Assets.Scripts.Managers.Tournament
{
    public class SlotTournamentMenuGame : MonoBehaviour
    {
        void OnEnable()
        {
            BSingleton<LobbyTournamentManager>.Instance.ChooseModeGame(ETourMode.MultiPlayer);
        }
    }
}
