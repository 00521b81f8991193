/*
 * Declares five empty PowerBall classes for bets, bet replies, the jackpot, statistics and current
 * data.
 */
namespace Assets.Scripts.Model.PowerBall
{
    public class PowerBallBetOfAccount
    {
    }

    public class PowerBallSetBetResponse
    {
    }

    public class PowerBallGetJackpot
    {
    }

    public class PowerBallDataStatitics
    {
    }

    public class PowerBallCurrentData
    {
    }
}
