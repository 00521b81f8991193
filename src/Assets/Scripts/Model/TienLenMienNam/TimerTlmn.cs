/*
 * Holds timer values together with an account's allowed-action state.
 */
namespace Assets.Scripts.Model.TienLenMienNam
{
    public class TimerTlmn
    {
        public int TotalTime { get; set; }
        public int Time { get; set; }
        public State State { get; set; }
    }
}
