/*
 * Describes a Mau Binh table. A GameSession holds its money type, minimum bet, its players under a
 * long key and a MauBinhGameLoop, whose SessionResult lists MauBinhResult lines. Each PlayerModel
 * carries its BaiRac cards, its money and its SapBaChi state. The loop keeps BinhLung and
 * MauBinhToiTrang as ints, while each PlayerModel keeps them as a bool and a ResultType.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.MauBinh
{
    public enum MoneyType
    {
        /// <summary>
        /// These have the same names and numbers as the Ba Cay MoneyType but form a separate type,
        /// so a value must be cast to pass between the two.
        /// </summary>
        COIN = 0,
        NORMELOR = 1
    }

    public enum PlayerStatus
    {
        NOT_IN_GAME = -1,
        VIEWER = 0,
        PLAYING = 1,
        WAITING = 2
    }

    public enum MauBinhActionName
    {
        /// <summary>
        /// START_GAME takes the value 0 implicitly.
        /// </summary>
        START_GAME
    }

    /// <summary>
    /// The family of a hand; from 10 up, the whole-hand wins (toi trang), weakest first.
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// Only these numbers have names; a value such as 5 still casts to ResultType and prints as
        /// 5.
        /// </summary>
        Sanh = 4,
        BaSanh = 10,
        BaThung = 11,
        LucPheBon = 12,
        NamDoiMotSam = 13,
        DongHoa = 14,
        RongCuon = 15,
        SanhRong = 16
    }

    public class Card
    {
        public int CardNumber { get; set; }
        public int OrdinalValue { get; set; }
        /// <summary>
        /// HighLight is set per card, so marking a set of cards means setting it on each Card in
        /// the list.
        /// </summary>
        public bool HighLight { get; set; }
    }

    public class GameSession
    {
        public long SessionId { get; set; }
        public long CurrentGameLoopId { get; set; }
        public string Name { get; set; }
        public bool IsPlaying { get; set; }
        public long OwnerId { get; set; }
        public MoneyType MoneyType { get; set; }
        public int MinBet { get; set; }
        public int CountActivePlayer { get; set; }
        public int CountPlayers { get; set; }
        public int GameSessionStep { get; set; }
        public Dictionary<long, PlayerModel> Players { get; set; }
        public MauBinhGameLoop GameLoop { get; set; }
    }

    public class MauBinhGameLoop
    {
        public int Elapsed { get; set; }
        public int BinhLung { get; set; }
        public bool SapBaChi { get; set; }
        public int MauBinhToiTrang { get; set; }
        public MauBinhSessionResult SessionResult { get; set; }
    }

    public class MauBinhSessionResult
    {
        public List<MauBinhResult> MauBinhResultList { get; set; }
    }

    public class PlayerModel
    {
        public long AccountId { get; set; }
        public AccountModel Account { get; set; }
        public PlayerStatus Status { get; set; }
        public int Position { get; set; }
        public List<Card> BaiRac { get; set; }
        public bool BinhLung { get; set; }
        public long Money { get; set; }
        /// <summary>
        /// An unset value is 0, and no ResultType member has that number.
        /// </summary>
        public ResultType MauBinhToiTrang { get; set; }
        public bool LamSapBaChi { get; set; }
        public long SapBaChiMoney { get; set; }
    }

    /// <summary>One player's result of one hand (chi): its name and the money it won or lost.</summary>
    public class MauBinhResult
    {
        /// <summary>The hand (chi) the line is for, from 1.</summary>
        public int Index { get; set; }
        public long AccountId { get; set; }
        public string ResultName { get; set; }
        public long Money { get; set; }
    }

    /// <summary>The card positions of the three hands.</summary>
    public class Posistion
    {
        public float Top { get; set; }
        public float Bottom { get; set; }
        public float Lep { get; set; }
        public float Right { get; set; }
    }
}
