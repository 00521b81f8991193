/*
 * Describes one tournament room for a listing: session id, game and room typed as ETourGame and
 * ETourType, player count, status, remaining time, and start and end times.
 */
using Assets.Scripts.Manager.Tournament;
using System;

namespace Assets.Scripts.Model.Tournament
{
	public class MultiRoomInfo
	{
		public long GameSessionId
		{
			get;
			set;
		}

		public ETourGame GameId
		{
			get;
			set;
		}

		public ETourType RoomId
		{
			get;
			set;
		}

		public int Players
		{
			get;
			set;
		}

		public int GameStatus
		{
			get;
			set;
		}

		public long RemainTime
		{
			get;
			set;
		}

		public DateTime StartTime
		{
			get;
			set;
		}

		public DateTime EndTime
		{
			get;
			set;
		}
	}
}
