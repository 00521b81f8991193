namespace Assets.Scripts.Model.Lieng
{
    public enum LiengActionName
    {
        TO,
        TO_ALL,
        TO_THEM,
        THEO,
        THEO_ALL,
        DOWN_GAME,
        TRANSFER_OWNER
    }

    public enum LiengAuto
    {
        None,
        AnyCall,
        Fold
    }

    public enum LiengRules
    {
        NORMAL,
        BO_DOI,
        SAP,
        VAY
    }

    public class Card
    {
        public int CardNumber { get; set; }
        public int OrdinalValue { get; set; }
    }

    /// <summary>An automatic action offered to the player: whether it can be chosen now and the chips it takes.</summary>
    public class LiengAutoDetail
    {
        public LiengAuto Action { get; set; }
        public bool Valid { get; set; }
        public long Value { get; set; }
    }
}
