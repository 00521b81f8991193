/*
 * Holds the state of one poker hand at a tournament table. It includes ids linking it to a
 * tournament, room, level and session index, and long ids for the dealer and blinds. It also holds
 * the community cards, pot totals and the players list. CurrentState names the account whose turn
 * it is and its action options, and _betsInRound records account/chip pairs for the current
 * betting round.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class GameSession
	{
		public List<long> ListWinnerIDs
		{
			get;
			set;
		}

		public PokerPhrases Phrase
		{
			get;
			set;
		}

		public long GameSessionID
		{
			get;
			set;
		}

		public long TournamentID
		{
			get;
			set;
		}

		public int RoomID
		{
			get;
			set;
		}

		public int LevelId
		{
			get;
			set;
		}

		public List<Card> CommunityCards
		{
			get;
			set;
		}

		public int CountActivePlayer
		{
			get;
			set;
		}

		public long Dealer
		{
			get;
			set;
		}

		public int BigBlind
		{
			get;
			set;
		}

		public long OldDealer
		{
			get;
			set;
		}

		public long SmallBlindId
		{
			get;
			set;
		}

		public long BigBlindId
		{
			get;
			set;
		}

		public long TempPot
		{
			get;
			set;
		}

		public int GameSessionIndex
		{
			get;
			set;
		}

		public GameSessionStatus GameSessionStatus
		{
			get;
			set;
		}

		public string UniqueSessionID
		{
			get;
			set;
		}

		public List<long> PotAllInSplit
		{
			get;
			set;
		}

		public bool GameRunning
		{
			get;
			set;
		}

		public bool IsFake
		{
			get;
			set;
		}

		public int RemainTime
		{
			get;
			set;
		}

		public List<PlayerModel> Players
		{
			get;
			set;
		}

		public long GamePot
		{
			get;
			set;
		}

		/// <summary>
		/// Each entry pairs an AccountID with Chips. The list stays null until it is assigned.
		/// </summary>
		public List<PokerBlindAction> _betsInRound
		{
			get;
			set;
		}

		public PokerState CurrentState
		{
			get;
			set;
		}

		public bool IsTableFinal
		{
			get;
			set;
		}
	}
}
