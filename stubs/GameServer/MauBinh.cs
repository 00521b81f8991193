// Stand-in for the Mau Binh game of the card-game hubs: 13 cards to each seated player, the three chi checked as
// the player arranges them (CheckChi) and submitted (KetThuc), then compared chi by chi when all have submitted
// or the arrange time ends. Kept small: the 5- and 3-card hand ranks and the fouled hand (binh lung); no
// whole-hand wins (toi trang) and no sweep (sap ba chi). The hand is laid out as chi 1 (cards 0-4, the
// strongest), chi 2 (5-9) and chi 3 (10-12).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        const int MauBinhArrangeSeconds = 8;
        /// <summary>The first cards of the next Mau Binh deal, 13 to each seat in turn (a test stacks the deck); the rest follow shuffled.</summary>
        public List<int> NextMauBinhDeck;
        static readonly string[] ChiNames = { "Mậu Thầu", "Đôi", "Thú", "Sám Chi", "Sảnh", "Thùng", "Cù Lũ", "Tứ Quý", "Thùng Phá Sảnh" };

        // Phase 1 arranging, 3 revealed.
        void StartMauBinh(CardTable t)
        {
            t.Playing = true;
            t.LoopId++;
            t.Phase = 1;
            t.Deck = Shuffle();
            if (NextMauBinhDeck != null) t.Deck = NextMauBinhDeck.Concat(t.Deck.Except(NextMauBinhDeck)).ToList();
            NextMauBinhDeck = null;
            foreach (var s in t.Seats) { s.Playing = true; s.Acted = false; s.Cards = Enumerable.Range(0, 13).Select(i => Draw(t)).ToList(); }
            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "startGame", MauBinhSession(t, s));
            var loop = t.LoopId;
            Task.Delay(MauBinhArrangeSeconds * 1000).ContinueWith(_ =>
            {
                lock (gate) if (Tables.Contains(t) && t.Playing && t.Phase == 1 && t.LoopId == loop) ShowMauBinhResult(t);
            });
        }

        object MauBinhCall(CardTable t, CardSeat seat, string method, JToken[] args)
        {
            if (method != "CheckChi" && method != "KetThuc") return null;
            if (t == null || !t.Playing || t.Phase != 1 || !seat.Playing) throw new Exception("Không trong thời gian xếp bài");
            var cards = args[0].ToObject<List<int>>();
            if (cards.Count != 13 || cards.Distinct().Count() != 13 || cards.Any(c => !seat.Cards.Contains(c))) throw new Exception("Bài không hợp lệ");
            seat.Cards = cards;
            if (method == "CheckChi")
            {
                var values = ChiValues(cards);
                var ranks = values.Select(v => (int)(v / 759375)).ToList();
                var highlight = Enumerable.Range(0, 13).Select(i => Highlighted(cards, i)).ToList();
                seat.Connection.Send(t.Hub, "checkSortChi", seat.Account.AccountID, MauBinhChiNames(cards), ranks, MauBinhFouled(cards) ? 1 : 0,
                    cards.Select((c, i) => new { OrdinalValue = c, CardNumber = c % 13 + 1, HighLight = highlight[i] }).ToList());
                return true;
            }
            seat.Acted = true;
            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "ketThuc", seat.Account.AccountID, MauBinhSession(t, s));
            if (t.Seats.Where(s => s.Playing).All(s => s.Acted)) ShowMauBinhResult(t);
            return true;
        }

        /// <summary>The chi compared one by one: each chi won from a player wins the bet from that player; a fouled hand loses all three to a hand that is not.</summary>
        void ShowMauBinhResult(CardTable t)
        {
            t.Phase = 3;
            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "stopActionTimer");
            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "showAllResult", MauBinhSession(t, s));
            foreach (var s in t.Seats.Where(s => s.Playing)) Win(t, s, MauBinhLines(t).Where(l => l.Item1 == s).Sum(l => l.Item4));
            t.Playing = false;
            foreach (var s in t.Seats.Where(s => s.LeaveRegistered).ToList()) Leave(t, s, string.Empty);
            foreach (var s in t.Seats) s.Playing = false;
        }

        /// <summary>Each playing seat's result per chi: the seat, the chi (from 1), its name and what it won.</summary>
        List<Tuple<CardSeat, int, string, long>> MauBinhLines(CardTable t)
        {
            var playing = t.Seats.Where(s => s.Playing).ToList();
            var lines = new List<Tuple<CardSeat, int, string, long>>();
            foreach (var s in playing)
            {
                var names = MauBinhChiNames(s.Cards);
                for (int chi = 0; chi < 3; chi++)
                    lines.Add(Tuple.Create(s, chi + 1, names[chi], playing.Where(o => o != s).Sum(o => ChiWins(s.Cards, o.Cards, chi) * (long)t.MinBet)));
            }
            return lines;
        }

        static int ChiWins(List<int> mine, List<int> theirs, int chi)
        {
            bool a = MauBinhFouled(mine), b = MauBinhFouled(theirs);
            if (a || b) return a == b ? 0 : a ? -1 : 1;
            return ChiValues(mine)[chi].CompareTo(ChiValues(theirs)[chi]);
        }

        /// <summary>The table as one player sees it in Mau Binh: the others' cards hidden until the reveal.</summary>
        object MauBinhSession(CardTable t, CardSeat viewer)
        {
            var shown = t.Phase == 3;
            var lines = shown ? MauBinhLines(t) : new List<Tuple<CardSeat, int, string, long>>();
            var players = new JObject();
            foreach (var s in t.Seats)
                players[s.Account.AccountID.ToString()] = JToken.FromObject(new
                {
                    AccountId = s.Account.AccountID, Account = AccountJson(s.Account), Status = s.Playing ? 1 : 2, s.Position,
                    BaiRac = (s == viewer || shown ? s.Cards : new List<int>()).Select(c => new { OrdinalValue = c, CardNumber = c % 13 + 1 }).ToList(),
                    BinhLung = shown && s.Playing && MauBinhFouled(s.Cards), Money = lines.Where(l => l.Item1 == s).Sum(l => l.Item4),
                    MauBinhToiTrang = 0, LamSapBaChi = false, SapBaChiMoney = 0L
                });
            return new
            {
                SessionId = t.Id, CurrentGameLoopId = t.LoopId, Name = t.Id.ToString(), IsPlaying = t.Playing, OwnerId = t.Seats[t.Dealer % t.Seats.Count].Account.AccountID,
                t.MoneyType, t.MinBet, CountActivePlayer = t.Seats.Count(s => s.Playing), CountPlayers = t.Seats.Count, GameSessionStep = t.Phase, Players = players,
                GameLoop = new
                {
                    Elapsed = MauBinhArrangeSeconds, BinhLung = shown ? t.Seats.Count(s => s.Playing && MauBinhFouled(s.Cards)) : 0, SapBaChi = false, MauBinhToiTrang = 0,
                    SessionResult = new { MauBinhResultList = lines.Select(l => new { Index = l.Item2, AccountId = l.Item1.Account.AccountID, ResultName = l.Item3, Money = l.Item4 }).ToList() }
                }
            };
        }

        /// <summary>The three chi's strengths, comparable across the 5- and 3-card chi (category, then ranks).</summary>
        static List<long> ChiValues(List<int> cards)
        {
            return new List<long> { FiveValue(cards.GetRange(0, 5)), FiveValue(cards.GetRange(5, 5)), ThreeValue(cards.GetRange(10, 3)) };
        }

        /// <summary>A 3-card chi: high card 0, pair 1 or three of a kind 3, then its ranks, padded to a 5-card value.</summary>
        static long ThreeValue(List<int> three)
        {
            var groups = three.Select(c => c % 13 == 0 ? 14 : c % 13 + 1).GroupBy(r => r).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
            long value = groups[0].Count() == 3 ? 3 : groups[0].Count() == 2 ? 1 : 0;
            foreach (var g in groups) foreach (var r in g) value = value * 15 + r;
            return value * 15 * 15;
        }

        /// <summary>The hand is fouled (binh lung) unless chi 1 is at least chi 2 and chi 2 at least chi 3.</summary>
        public static bool MauBinhFouled(List<int> cards)
        {
            var v = ChiValues(cards);
            return v[0] < v[1] || v[1] < v[2];
        }

        public static List<string> MauBinhChiNames(List<int> cards)
        {
            var ranks = ChiValues(cards).Select(v => (int)(v / 759375)).ToList();
            var names = ranks.Select(r => ChiNames[r]).ToList();
            if (ranks[1] == 6) names[1] = "Cù Lũ Chi Giữa";
            if (ranks[2] == 3) names[2] = "Sám Chi Cuối";
            return names;
        }

        /// <summary>A card counts in its chi's hand: all five of a straight, flush or full house, a card of a pair or more, else the chi's top card.</summary>
        static bool Highlighted(List<int> cards, int index)
        {
            int start = index < 5 ? 0 : index < 10 ? 5 : 10;
            var chi = cards.GetRange(start, start == 10 ? 3 : 5).Select(c => c % 13 == 0 ? 14 : c % 13 + 1).ToList();
            var rank = (int)(ChiValues(cards)[start / 5] / 759375);
            var mine = cards[index] % 13 == 0 ? 14 : cards[index] % 13 + 1;
            if (rank == 4 || rank == 5 || rank == 6 || rank == 8) return true;
            return rank == 0 ? mine == chi.Max() : chi.Count(r => r == mine) > 1;
        }
    }
}
