/*
 * Carries a join-room reply as a numeric code and a message.
 */
namespace Assets.Scripts.Model.SlotTournament
{
	public class JoinRoomStatus
	{
		public long Code
		{
			get;
			set;
		}

		public string Msg
		{
			get;
			set;
		}
	}
}
