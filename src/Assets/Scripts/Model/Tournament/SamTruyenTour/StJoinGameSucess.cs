using Assets.Scripts.Model.Tournament.HangvangTour;

namespace Assets.Scripts.Model.Tournament.SamTruyenTour
{
    /// <summary>
    /// A Sấm Truyền player's state in a room (joinGameSuccess, and the result of a spin, bonus or X2):
    /// the tournament player state with the St spin.
    /// </summary>
    public class StJoinGameSucess : JoinGameModel
    {
        public new StSpinData SpinData { get; set; }
    }

    /// <summary>
    /// The room a Sấm Truyền player joined (joinRoomSuccess).
    /// </summary>
    public class StJoinRoomSucess : RoomModel
    {
    }

    /// <summary>
    /// Reply to a Sấm Truyền spin.
    /// </summary>
    public class StResultSpin : ResultSpinModel
    {
        public new StJoinGameSucess ResultSpin { get; set; }
    }

    /// <summary>
    /// Reply to a Sấm Truyền bonus step or play-all.
    /// </summary>
    public class StResultBonus : ResultBonusModel
    {
        public new StJoinGameSucess ResultBonus { get; set; }
    }

    /// <summary>
    /// Reply to a Sấm Truyền double-up pick.
    /// </summary>
    public class StResultX2Game
    {
        public int Code { get; set; }
        public string Msg { get; set; }
        public StJoinGameSucess ResultX2Game { get; set; }
    }
}
