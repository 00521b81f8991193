using System.Collections.Generic;
using Assets.Scripts.Manager.CommonCardGame;

namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    /// <summary>
    /// The showdown calls the tournament table makes on the shared card-game background and chips.
    /// </summary>
    public static class TourPokerResult
    {
        /// <summary>The dealer model goes back to idle when a hand is won.</summary>
        public static void OnResultWin(this CardGameBackgroundManager background)
        {
            background.OnIdle();
        }

        /// <summary>Names the winning accounts on the background's second info row.</summary>
        public static void MappingResultInfo(this CardGameBackgroundManager background, List<int> winners)
        {
            background.MappingRoomInfo(string.Empty, "Thắng: #" + string.Join(", #", winners));
        }

        /// <summary>The winner's refund chip is paid out: it leaves the table.</summary>
        public static void Refund(this CardGameChip chip)
        {
            chip.Hide();
        }
    }
}
