// Stand-in for the Tala game on "talaHub": 9 cards each and a 10th to the first player when two sit, a pile of 13
// cards a player less those dealt, turns of draw then discard, melds (phom: three or four of a rank, or a run of
// three or more in a suit, ace low) laid down before the fourth discard, the last discard eaten into a meld in the
// next player's hand, cards laid off onto laid melds, a win
// declared with the hand in melds, and the result by the points left in hand (lowest wins, no meld is mom).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class TalaHand
    {
        public bool Drew;
        public bool Laid;
        public List<int> Rac = new List<int>();
        public List<List<int>> Ha = new List<List<int>>();
        public List<int> Gui = new List<int>();
        public List<int> An = new List<int>();
    }

    public partial class Server
    {
        // Action codes of the client's TalaActionName.
        const int TalaBoc = 0, TalaAn = 1, TalaDanh = 2, TalaHa = 3, TalaGui = 4, TalaU = 5;
        public readonly Dictionary<CardSeat, TalaHand> TalaHands = new Dictionary<CardSeat, TalaHand>();
        /// <summary>The first cards of the next Tala deal, 9 to each seat in turn, the first player's 10th, then the pile (a test stacks the deck); the rest follow shuffled.</summary>
        public List<int> NextTalaDeck;

        void StartTala(CardTable t)
        {
            t.Playing = true;
            t.LoopId++;
            t.Deck = Shuffle();
            if (NextTalaDeck != null) t.Deck = NextTalaDeck.Concat(t.Deck.Except(NextTalaDeck)).ToList();
            NextTalaDeck = null;
            t.Deck = t.Deck.Take(13 * t.Seats.Count).ToList();
            t.Winners.Clear();
            foreach (var s in t.Seats) { s.Playing = true; s.Cards = Enumerable.Range(0, 9).Select(i => Draw(t)).ToList(); TalaHands[s] = new TalaHand(); }
            var first = t.Seats[t.Dealer % t.Seats.Count];
            first.Cards.Add(Draw(t));
            TalaHands[first].Drew = true;
            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "startGame", TalaSession(t, s));
            TalaTurn(t, first);
        }

        /// <summary>The table as one player sees it in the client's TalaGameSession: the others' hands face down until the result.</summary>
        object TalaSession(CardTable t, CardSeat viewer)
        {
            var players = new JObject();
            foreach (var s in t.Seats)
            {
                TalaHand h;
                if (!TalaHands.TryGetValue(s, out h)) h = new TalaHand();
                var shown = s == viewer || !t.Playing;
                players[s.Account.AccountID.ToString()] = JToken.FromObject(new
                {
                    AccountId = s.Account.AccountID, Account = AccountJson(s.Account), Status = s.Playing ? 1 : 2, s.Position,
                    HandCards = s.Cards.Select(c => shown ? TalaCard(c, h.An.Contains(c)) : Card(-1)).ToList(),
                    BaiRac = h.Rac.Where(c => !TalaEaten(t, c)).Select(Card).ToList(),
                    BaiHa = h.Ha.Select(m => new { Cards = m.Select(Card).ToList() }).ToList(), BaiGui = h.Gui
                });
            }
            return new
            {
                SessionId = t.Id, CurrentGameLoopId = t.LoopId, Name = t.Id.ToString(), IsPlaying = t.Playing, OwnerId = t.Seats[t.Dealer % t.Seats.Count].Account.AccountID,
                Rule = 0, MoneyType = t.MoneyType, t.MinBet, CountActivePlayer = t.Seats.Count(s => s.Playing), CountPlayers = t.Seats.Count, Players = players,
                GameLoop = new { SessionResult = (object)null }
            };
        }

        /// <summary>The seat's turn: draw first, then in the last round lay down, then lay off and discard; a hand all in melds may win.</summary>
        void TalaTurn(CardTable t, CardSeat seat)
        {
            var h = TalaHands[seat];
            t.Turn = seat.Account.AccountID;
            var actions = new List<int>();
            if (!h.Drew)
            {
                actions.Add(TalaBoc);
                if (TalaEats(t, seat) >= 0) actions.Add(TalaAn);
            }
            else
            {
                if (seat.Cards.Count == 10 && TalaMelds(seat.Cards).Sum(m => m.Count) >= 9) actions.Add(TalaU);
                if (h.Rac.Count == 3 && !h.Laid) actions.Add(TalaHa);
                if (h.Laid && seat.Cards.Any(c => TalaHands.Values.Any(o => o.Ha.Any(m => IsMeld(m.Concat(new[] { c }).ToList()))))) actions.Add(TalaGui);
                actions.Add(TalaDanh);
            }
            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "startActionTimer", t.Turn, TurnSeconds, actions);
        }

        object TalaCall(CardTable t, CardSeat seat, string method, JToken[] args)
        {
            if (t == null || !t.Playing || t.Turn != seat.Account.AccountID) return method == "BocBai" || method == "UThuong" ? null : (object)false;
            var h = TalaHands[seat];
            var id = seat.Account.AccountID;
            switch (method)
            {
                case "BocBai":
                    if (h.Drew || t.Deck.Count == 0) return null;
                    seat.Cards.Add(Draw(t));
                    h.Drew = true;
                    foreach (var s in t.Seats) s.Connection.Send(t.Hub, "bocBai", s == seat ? TalaSession(t, s) : null, id);
                    TalaTurn(t, seat);
                    return null;
                case "AnBai":
                    {
                        var card = TalaEats(t, seat);
                        if (h.Drew || card < 0) return null;
                        seat.Cards.Add(card);
                        h.An.Add(card);
                        h.Drew = true;
                        var last = TalaPrevious(t, seat).Account.AccountID;
                        foreach (var s in t.Seats) s.Connection.Send(t.Hub, "anBai", s == seat ? TalaSession(t, s) : null, card, id, last);
                        TalaTurn(t, seat);
                        return null;
                    }
                case "DanhBai":
                    {
                        var card = (int)args[0];
                        if (!h.Drew || !seat.Cards.Contains(card) || h.Rac.Count == 3 && !h.Laid) return false;
                        seat.Cards.Remove(card);
                        h.Rac.Add(card);
                        h.Drew = false;
                        foreach (var s in t.Seats) s.Connection.Send(t.Hub, "danhBai", s == seat ? TalaSession(t, s) : null, card, id);
                        var next = t.Seats[(t.Seats.IndexOf(seat) + 1) % t.Seats.Count];
                        if (t.Seats.All(s => TalaHands[s].Rac.Count == 4) || t.Deck.Count == 0) TalaResult(t, null);
                        else TalaTurn(t, next);
                        return true;
                    }
                case "HaBai":
                case "HaBaiInHand":
                    {
                        var chosen = method == "HaBai" ? seat.Cards : args[0].ToObject<List<int>>();
                        var melds = TalaMelds(chosen);
                        if (!h.Drew || h.Laid || h.Rac.Count != 3 || !chosen.All(seat.Cards.Contains) || method == "HaBaiInHand" && melds.Sum(m => m.Count) != chosen.Count) return false;
                        h.Laid = true;
                        h.Ha = melds;
                        seat.Cards = seat.Cards.Except(melds.SelectMany(m => m)).ToList();
                        foreach (var s in t.Seats) s.Connection.Send(t.Hub, "haBai", TalaSession(t, s), id);
                        TalaTurn(t, seat);
                        return true;
                    }
                case "KyGui":
                    {
                        var cards = args[0].ToObject<List<int>>();
                        if (!h.Laid || cards.Count == 0 || !cards.All(seat.Cards.Contains)) return false;
                        foreach (var card in cards)
                        {
                            var meld = TalaHands.Where(o => t.Seats.Contains(o.Key)).SelectMany(o => o.Value.Ha).FirstOrDefault(m => IsMeld(m.Concat(new[] { card }).ToList()));
                            if (meld == null) return false;
                            meld.Add(card);
                            meld.Sort();
                            seat.Cards.Remove(card);
                            h.Gui.Add(card);
                            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "kyGui", TalaSession(t, s), id);
                        }
                        TalaTurn(t, seat);
                        return true;
                    }
                case "UThuong":
                    if (h.Drew && seat.Cards.Count == 10 && TalaMelds(seat.Cards).Sum(m => m.Count) >= 9) TalaResult(t, seat);
                    return null;
            }
            return null;
        }

        /// <summary>
        /// The end: a winner by U takes five bets from each other player; otherwise the lowest points left in hand wins and
        /// the n-th after it pays n bets, a player without a meld (mom) four.
        /// </summary>
        void TalaResult(CardTable t, CardSeat u)
        {
            var order = t.Seats.Where(s => s.Playing).OrderBy(s => TalaHands[s].Ha.Count == 0 ? 1 : 0).ThenBy(s => TalaPoints(s.Cards)).ToList();
            if (u != null) { order.Remove(u); order.Insert(0, u); }
            var money = order.Select((s, i) => u != null ? -5L * t.MinBet : TalaHands[s].Ha.Count == 0 ? -4L * t.MinBet : -i * (long)t.MinBet).ToList();
            money[0] = -money.Skip(1).Sum();
            var results = order.Select((s, i) => new
            {
                AccountId = s.Account.AccountID, Username = s.Account.UserName, Money = money[i], Score = TalaPoints(s.Cards), OrderHaBai = i,
                ResultFamily = s == u ? 2 : TalaHands[s].Ha.Count == 0 && s != order[0] ? 0 : 1
            }).ToList();
            t.Winners = new List<long> { order[0].Account.AccountID };
            t.Playing = false;
            t.Turn = 0;
            foreach (var s in t.Seats)
            {
                var session = JObject.FromObject(TalaSession(t, s));
                session["GameLoop"]["SessionResult"] = JToken.FromObject(new { PhomResultList = results, ResultFamily = u != null ? 2 : 1 });
                s.Connection.Send(t.Hub, "showResult", session);
            }
            for (int i = 0; i < order.Count; i++) Win(t, order[i], money[i]);
            for (int i = 0; i < order.Count; i++) foreach (var s in t.Seats) s.Connection.Send(t.Hub, "updateAccount", AccountJson(order[i].Account), (int)money[i]);
            foreach (var s in t.Seats) s.Playing = false;
            t.Dealer = t.Seats.IndexOf(order[0]);
        }

        static CardSeat TalaPrevious(CardTable t, CardSeat seat) { return t.Seats[(t.Seats.IndexOf(seat) + t.Seats.Count - 1) % t.Seats.Count]; }

        /// <summary>The previous player's last discard when it makes a meld with the seat's hand, else -1; it stays counted in that player's discards.</summary>
        int TalaEats(CardTable t, CardSeat seat)
        {
            var rac = TalaHands[TalaPrevious(t, seat)].Rac;
            if (rac.Count == 0 || TalaEaten(t, rac.Last())) return -1;
            return TalaMelds(seat.Cards.Concat(new[] { rac.Last() }).ToList()).Any(m => m.Contains(rac.Last())) ? rac.Last() : -1;
        }

        bool TalaEaten(CardTable t, int card) { return t.Seats.Any(o => TalaHands.TryGetValue(o, out var h) && h.An.Contains(card)); }

        static object TalaCard(int c, bool eaten)
        {
            var card = JObject.FromObject(Card(c));
            card["IsBaiAn"] = eaten;
            return card;
        }

        /// <summary>A card counts its rank: ace 1 .. king 13.</summary>
        public static int TalaPoints(IEnumerable<int> cards) { return cards.Sum(c => c % 13 + 1); }

        /// <summary>Three or four of a rank, or three or more in a row of one suit (ace low, no wrap).</summary>
        public static bool IsMeld(List<int> cards)
        {
            if (cards.Count < 3 || cards.Distinct().Count() != cards.Count) return false;
            if (cards.All(c => c % 13 == cards[0] % 13)) return cards.Count <= 4;
            var run = cards.OrderBy(c => c).ToList();
            return run.All(c => c / 13 == run[0] / 13) && run.Last() - run[0] == run.Count - 1;
        }

        /// <summary>The melds to lay from the cards: the most cards in disjoint melds, then the most points in them.</summary>
        public static List<List<int>> TalaMelds(List<int> cards)
        {
            var candidates = new List<List<int>>();
            foreach (var g in cards.GroupBy(c => c % 13).Where(g => g.Count() >= 3))
            {
                var same = g.ToList();
                candidates.Add(same);
                if (same.Count == 4) for (int i = 0; i < 4; i++) candidates.Add(same.Where((c, j) => j != i).ToList());
            }
            foreach (var c in cards)
                for (int len = 3; c % 13 + len <= 13 && Enumerable.Range(c, len).All(cards.Contains); len++) candidates.Add(Enumerable.Range(c, len).ToList());
            var best = new List<List<int>>();
            Func<List<List<int>>, int> value = ms => ms.Sum(m => m.Count) * 1000 + ms.Sum(m => TalaPoints(m));
            Action<int, List<List<int>>> search = null;
            search = (from, chosen) =>
            {
                if (value(chosen) > value(best)) best = chosen.ToList();
                for (int i = from; i < candidates.Count; i++)
                    if (!candidates[i].Any(c => chosen.Any(m => m.Contains(c)))) search(i + 1, chosen.Concat(new[] { candidates[i] }).ToList());
            };
            search(0, new List<List<int>>());
            return best.Select(m => m.ToList()).ToList();
        }
    }
}
