/*
 * Declares a type with no members, so its instances carry no data.
 */
namespace Assets.Scripts.Model.SlotTournament
{
	public class TourHvHistoryInGame
	{
	}
}
