/*
 * Holds one poker player's seat, chips, bets, cards, last action, auto-play settings and result.
 * The IsAllIn, IsFold, IsTalked and IsInRound flags track the player's part in the round. Players
 * compare by their best hand.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PlayerModel : IComparable<PlayerModel>
	{
		public long AccountId
		{
			get;
			set;
		}

		public AccountModel Account
		{
			get;
			set;
		}

		public PlayerStatus PlayerStatus
		{
			get;
			set;
		}

		public int Position
		{
			get;
			set;
		}

		public ConnectionStatus ConnectionStatus
		{
			get;
			set;
		}

		public bool IsNewPlayer
		{
			get;
			set;
		}

		public long BetInRound
		{
			get;
			set;
		}

		public long TotalBet
		{
			get;
			set;
		}

		public PokerActions LastAction
		{
			get;
			set;
		}

		public List<Card> Cards
		{
			get;
			set;
		}

		public HandInfo BestHandInfo
		{
			get;
			set;
		}

		public PokerResult Result
		{
			get;
			set;
		}

		public PokerAuto Auto
		{
			get;
			set;
		}

		public PokerAutoDetail[] AutoList
		{
			get;
			set;
		}

		public long Chips
		{
			get;
			set;
		}

		public bool IsAllIn
		{
			get;
			set;
		}

		public bool IsFold
		{
			get;
			set;
		}

		public bool IsTalked
		{
			get;
			set;
		}

		public bool IsInRound
		{
			get;
			set;
		}

		/// <summary>
		/// Negates the comparison of BestHandInfo.Name, so sorting puts the player whose Name
		/// compares greater first. Both players need BestHandInfo set, or the call throws.
		/// </summary>
		public int CompareTo(PlayerModel other)
		{
			return -this.BestHandInfo.Name.CompareTo(other.BestHandInfo.Name);
		}
	}
}
