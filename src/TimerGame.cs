/*
 * Holds timer values and allowed actions in one flat object, matching TimerTlmn with its State.
 */
using System.Collections.Generic;

public class TimerGame
{
    /// <summary>
    /// time1 becomes TotalTime and time2 becomes Time.
    /// </summary>
    public TimerGame(int time1, int time2)
    {
        TotalTime = time1;
        Time = time2;
    }
    public TimerGame()
    {
    }
    public int TotalTime { get; set; }
    public int Time { get; set; }
    public long AccountId { get; set; }
    public List<int> AllowedActions { get; set; }
}
