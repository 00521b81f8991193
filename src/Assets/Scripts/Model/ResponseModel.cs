namespace Assets.Scripts.Model
{
    /// <summary>
    /// The common answer of the account and payment calls: a status (positive or zero is success) and its texts.
    /// </summary>
    public partial class ResponseModel
    {
        public int ResponseStatus;
        public int responseStatus;
        public string Message;
        public string MessageText;
        public string ResultText;
        public string Email;
        public string Descripton;
        public long AccountID;
        public long Balance;
        public long NormelorBalance;
        public long ZDO;
        public int Respose;
        public long ReceiveAmount;
    }
}
