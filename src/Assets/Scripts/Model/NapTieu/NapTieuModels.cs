/*
 * Holds answers for card purchases and transfers: a bank's name and code, a bought-card reply that
 * lists CardInfo entries, status-only replies for buying items and for transferring Normelor to
 * coin, and a card price. Several of the classes are empty.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.NapTieu
{
    public class CardInfo
    {
    }

    public class BankInfo
    {
        public string BankName;
        public string BankCode;
    }

    public class BuyCardResponse
    {
        public List<CardInfo> CardInfo;
    }

    public class BuyItemModel
    {
        public int ResponseStatus;
    }

    public class GetTelcoExchange
    {
    }

    public class ListBillingMethod
    {
    }

    public class MyCardConfig
    {
    }

    public class Prize
    {
    }

    public class TranferNormelorToCoinModel
    {
        public int ResponseStatus;
    }

    public class PriceBuyCard
    {
        public long Money;
    }

    public class Product
    {
    }
}
