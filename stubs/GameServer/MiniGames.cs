// Stand-in for the game server's mini-game API: Sicbo and Roulette bets settled on dice and a wheel it rolls
// itself, the Sodo step game, the HiLo event board and the Mini Poker ticket event.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    public class MiniGameRound
    {
        public long Id;
        public Account Account;
        public DateTime Time;
        public int[] Dice;
        public int Slot;
        public long Bet;
        public long Prize;
        public int JackpotID;
        public long JackpotPrize;
        public string Betting;
        public string Prizes;
        public List<object> Locations;
    }

    public class SodoGame
    {
        public int Number;
        public int Step;
        public long Prize;
        public int BankHalf;
        public int DumpCart;
        public Dictionary<int, double> Rates = new Dictionary<int, double>();
    }

    /// <summary>A HiLo win that counts for the event board.</summary>
    public class HiLoWin
    {
        public string Nickname;
        public string CardWinData;
        public long PrizeValue;
        public DateTime FinishedTime;
    }

    /// <summary>A Mini Poker event ticket; PrizeId 0 is a ticket that won nothing, 1 the special prize.</summary>
    public class MiniPokerTicket
    {
        public string Nickname;
        public DateTime Date;
        public string TicketName;
        public long SpinId;
        public int PrizeId;
        public long PrizeValue;
    }

    public partial class Server
    {
        public const int SicboNoGate = -10001, NotLoggedIn = -999, NotEnoughMoney = -1, StepRefused = -2;
        static readonly int[] SicboTotalRates = { 63, 32, 19, 13, 9, 8, 7, 7, 8, 9, 13, 19, 32, 63 };
        static readonly long[] SicboJackpotSeeds = { 0, 100000000, 20000000, 500000, 200000 };
        static readonly int[] RouletteRed = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

        public readonly List<MiniGameRound> SicboRounds = new List<MiniGameRound>();
        public readonly List<MiniGameRound> RouletteRounds = new List<MiniGameRound>();
        public readonly long[] SicboJackpots = (long[])SicboJackpotSeeds.Clone();
        public readonly Dictionary<Account, SodoGame> SodoGames = new Dictionary<Account, SodoGame>();
        public readonly List<KeyValuePair<Account, object>> SodoSteps = new List<KeyValuePair<Account, object>>();
        public readonly List<HiLoWin> HiLoWins = new List<HiLoWin>();
        public readonly List<MiniPokerTicket> MiniPokerTickets = new List<MiniPokerTicket>();
        /// <summary>Set by a test to fix the next rolls (three dice and a jackpot tier, a wheel slot, a Sodo number); empty means random.</summary>
        public readonly Queue<int> NextRolls = new Queue<int>();
        List<int[]> rouletteGates;

        partial void AddMiniGameRoutes()
        {
            routes["Sicbo_SetBet_GetAPI"] = SicboBet;
            routes["Sicbo_GetGameHistory_GetAPI"] = r => Last(SicboRounds, r).Select(x => new { dice1 = x.Dice[0], dice2 = x.Dice[1], dice3 = x.Dice[2], sumDice = x.Dice.Sum() }).ToList();
            routes["Sicbo_GetJackpotFunds_GetAPI"] = r => Enumerable.Range(1, 4).Select(id => new { jackpotID = id, jackpotFund = SicboJackpots[id] }).ToList();
            routes["Sicbo_GetAccountGameHistory_GetAPI"] = r => Page(SicboRounds.Where(x => x.Account == r.Account), r, x => new
            {
                gameSessionID = x.Id, createdTime = x.Time, diceData = string.Join(",", x.Dice), totalBetValue = x.Bet, totalPrizeValue = x.Prize,
                jackpotID = x.JackpotID, jackpotPrizeValue = x.JackpotPrize, bettingData = x.Betting, prizeData = x.Prizes
            });
            routes["Sicbo_GetTopAccount_GetAPI"] = r => Page(SicboRounds.Where(x => x.JackpotID > 0), r, x => new { nickname = x.Account.NickName, createdTime = x.Time, jackpotID = x.JackpotID, jackpotPrizeValue = x.JackpotPrize });
            routes["Sicbo_GetTopAccountDaily_GetAPI"] = r => TopWinners(SicboRounds.Where(x => x.Time.Date == DateTime.Today));

            routes["Roulette_Setbet_Post"] = RouletteBet;
            routes["Roulette_GetGameHistory"] = r => Last(RouletteRounds, r).Select(x => new { slotID = x.Slot }).ToList();
            routes["Roulette_GetAccountHistory"] = r => Page(RouletteRounds.Where(x => x.Account == r.Account), r, x => new
            {
                spinID = x.Id, createdDate = x.Time, slotID = x.Slot, totalBetValue = x.Bet, totalPrizeValue = x.Prize, bettingData = x.Betting, locationList = x.Locations
            });
            routes["Roulette_TopAccount"] = r => TopWinners(RouletteRounds);

            routes["Sodo_SetBet_API"] = SodoBet;
            routes["Sodo_AccountHistory_GetAPI"] = r => Page(SodoSteps.Where(x => x.Key == r.Account).Select(x => x.Value), r, x => x);

            routes["GetTopEventHiLo"] = HiLoEventBoard;
            routes["GetEventGoldenTicketMiniPoker"] = r => Tickets(r, t => t.PrizeId > 0);
            routes["GetEventResultTicketMiniPoker"] = r => Tickets(r, t => t.PrizeId == 1);
            routes["GetTicketChartMiniPoker"] = r => MiniPokerTickets.Where(t => t.Date == EventDate(r)).GroupBy(t => t.Nickname)
                .OrderByDescending(g => g.Count()).Select((g, i) => new { Position = i + 1, Nickname = g.Key, SpinId = g.Max(t => t.SpinId), TicketCount = g.Count() }).ToList();
            routes["GetAccountTicketMinipoker"] = r =>
            {
                if (r.Account == null) { r.Status = 401; return string.Empty; }
                return new { Win = Tickets(r, t => t.PrizeId > 0 && t.Nickname == r.Account.NickName), MyTicket = Tickets(r, t => t.Nickname == r.Account.NickName) };
            };
        }

        public long BalanceOf(string userName) { lock (gate) return accounts[userName].NormelorBalance; }

        int Roll(int from, int to)
        {
            return NextRolls.Count > 0 ? NextRolls.Dequeue() : random.Next(from, to + 1);
        }

        /// <summary>"gate,amount;..." as the clients send it, less empty entries and amounts that are not positive.</summary>
        static List<KeyValuePair<int, long>> ParseBets(string data, int lastGate)
        {
            var bets = new List<KeyValuePair<int, long>>();
            foreach (var entry in (data ?? string.Empty).Split(';'))
            {
                var part = entry.Split(',');
                if (part.Length == 2 && int.TryParse(part[0], out var gate) && long.TryParse(part[1], out var amount) && gate >= 1 && gate <= lastGate && amount > 0)
                    bets.Add(new KeyValuePair<int, long>(gate, amount));
            }
            return bets;
        }

        /// <summary>The refusal of a bet, or 0: a session, a gate and the money for the stake.</summary>
        static int Refusal(Request r, List<KeyValuePair<int, long>> bets)
        {
            if (r.Account == null) return NotLoggedIn;
            if (bets.Count == 0) return SicboNoGate;
            return bets.Sum(b => b.Value) > r.Account.NormelorBalance ? NotEnoughMoney : 0;
        }

        MiniGameRound Settle(List<MiniGameRound> rounds, Request r, List<KeyValuePair<int, long>> bets, long prize)
        {
            var round = new MiniGameRound { Id = rounds.Count + 1, Account = r.Account, Time = DateTime.Now, Bet = bets.Sum(b => b.Value), Prize = prize };
            round.Betting = string.Join(";", bets.Select(b => b.Key + "," + b.Value));
            r.Account.NormelorBalance += prize - round.Bet;
            rounds.Add(round);
            return round;
        }

        /// <summary>
        /// What a Sicbo gate pays per unit staked on the dice, 0 when it loses: 1-6 a face (2, 3, 4 by count),
        /// 7-21 a pair of faces, 22-27 a double, 28-41 the totals 4-17, 42-47 a triple, 48 any triple, 49 small, 50 big.
        /// </summary>
        public static int SicboRate(int gate, int[] dice)
        {
            Func<int, int> count = face => dice.Count(d => d == face);
            int sum = dice.Sum();
            bool triple = dice.Distinct().Count() == 1;
            if (gate <= 6) return count(gate) == 0 ? 0 : count(gate) + 1;
            if (gate <= 21)
            {
                var pair = Enumerable.Range(1, 6).SelectMany(a => Enumerable.Range(a + 1, 6 - a).Select(b => new[] { a, b })).ElementAt(gate - 7);
                return count(pair[0]) > 0 && count(pair[1]) > 0 ? 7 : 0;
            }
            if (gate <= 27) return count(gate - 21) >= 2 ? 12 : 0;
            if (gate <= 41) return sum == gate - 24 ? SicboTotalRates[gate - 28] : 0;
            if (gate <= 47) return count(gate - 41) == 3 ? 181 : 0;
            if (gate == 48) return triple ? 32 : 0;
            return triple || (gate == 49) != (sum <= 10) ? 0 : 2;
        }

        object SicboBet(Request r)
        {
            var bets = ParseBets(r["BettingData"], 50);
            var refusal = Refusal(r, bets);
            if (refusal != 0) return new { responseStatus = refusal };
            var dice = new[] { Roll(1, 6), Roll(1, 6), Roll(1, 6) };
            var won = bets.Where(b => SicboRate(b.Key, dice) > 0).ToList();
            var round = Settle(SicboRounds, r, bets, won.Sum(b => b.Value * SicboRate(b.Key, dice)));
            var prizes = won.Select(b => b.Key + "," + b.Value + "," + b.Value * SicboRate(b.Key, dice)).ToList();
            round.Dice = dice;
            for (int id = 1; id <= 4; id++) SicboJackpots[id] += round.Bet / 100;
            if (bets.Any(b => b.Key >= 42 && b.Key <= 47 && b.Value > 20000 && SicboRate(b.Key, dice) > 0))
            {
                round.JackpotID = Roll(1, 4);
                round.JackpotPrize = SicboJackpots[round.JackpotID];
                SicboJackpots[round.JackpotID] = SicboJackpotSeeds[round.JackpotID];
                r.Account.NormelorBalance += round.JackpotPrize;
                prizes.Add("1000,0," + round.JackpotPrize);
            }
            round.Prizes = string.Join(";", prizes);
            return new
            {
                responseStatus = 1, diceData = string.Join(",", dice), locationData = string.Join(",", Enumerable.Range(1, 50).Where(g => SicboRate(g, dice) > 0)),
                balance = r.Account.NormelorBalance, totalBetValue = round.Bet, totalPrizeValue = round.Prize, jackpotID = round.JackpotID, jackpotPrizeValue = round.JackpotPrize
            };
        }

        /// <summary>
        /// The roulette gates by id, as the table lays them out: 1-36 and 37 (the zero) alone, the dozens, columns,
        /// halves, even/odd, red/black, then the splits, streets, corners and lines. A gate pays 36 / its size.
        /// </summary>
        List<int[]> RouletteGates()
        {
            if (rouletteGates != null) return rouletteGates;
            var all = Enumerable.Range(1, 36).ToArray();
            var gates = all.Select(n => new[] { n }).ToList();
            gates.Add(new[] { 37 });
            Func<Func<int, bool>, int[]> where = match => all.Where(match).ToArray();
            for (int d = 0; d < 3; d++) gates.Add(where(n => (n - 1) / 12 == d));
            for (int c = 0; c < 3; c++) gates.Add(where(n => (n - 1) % 3 == c));
            gates.AddRange(new[] { where(n => n <= 18), where(n => n > 18), where(n => n % 2 == 0), where(n => n % 2 == 1), where(RouletteRed.Contains), where(n => !RouletteRed.Contains(n)) });
            gates.AddRange(all.Where(n => n <= 35 && n % 3 != 0).Select(n => new[] { n, n + 1 }));
            gates.AddRange(all.Where(n => n <= 33).Select(n => new[] { n, n + 3 }));
            gates.AddRange(all.Where(n => n % 3 == 1).Select(n => new[] { n, n + 1, n + 2 }));
            gates.AddRange(all.Where(n => n <= 32 && n % 3 != 0).Select(n => new[] { n, n + 1, n + 3, n + 4 }));
            gates.AddRange(all.Where(n => n <= 31 && n % 3 == 1).Select(n => Enumerable.Range(n, 6).ToArray()));
            return rouletteGates = gates;
        }

        object RouletteBet(Request r)
        {
            var gates = RouletteGates();
            var bets = ParseBets(r["locationData"], gates.Count);
            var refusal = Refusal(r, bets);
            if (refusal != 0) return new { responseStatus = refusal };
            int slot = Roll(1, 37);
            Func<int, long> multiple = gate => gates[gate - 1].Contains(slot) ? 36 / gates[gate - 1].Length : 0;
            var round = Settle(RouletteRounds, r, bets, bets.Sum(b => b.Value * multiple(b.Key)));
            round.Slot = slot;
            round.Locations = bets.Select(b => (object)new { locationID = b.Key, multiple = multiple(b.Key), betValue = b.Value }).ToList();
            return new { responseStatus = 1, balance = r.Account.NormelorBalance, slotID = slot, totalPrizeValue = round.Prize };
        }

        /// <summary>
        /// Sodo gate 1 wins on a higher number, 2 on a lower; 3 red, 4 green, 5 yellow (number mod 3 is 1, 0, 2);
        /// 6-8 a colour and higher, 9-11 a colour and lower.
        /// </summary>
        static bool SodoWins(int gate, int last, int next)
        {
            int colour = new[] { 4, 3, 5 }[next % 3];
            bool higher = next > last, lower = next < last;
            if (gate <= 2) return gate == 1 ? higher : lower;
            if (gate <= 5) return colour == gate;
            return gate <= 8 ? higher && colour == gate - 3 : lower && colour == gate - 6;
        }

        void SodoDraw(SodoGame game)
        {
            int last = game.Number;
            game.Number = Roll(1, 48);
            for (int gate = 1; gate <= 11; gate++)
            {
                int wins = Enumerable.Range(1, 48).Count(n => SodoWins(gate, game.Number, n));
                game.Rates[gate] = wins == 0 ? 0 : Math.Round(0.95 * 48 / wins, 2);
            }
        }

        /// <summary>
        /// One Sodo step: 0 starts a game for the room's stake, 1 picks a gate (a miss ends the game), 2 dumps the
        /// cart (a charge of 5), 3 banks half the prize (once per pick), 4 takes the prize (after a won pick).
        /// </summary>
        object SodoBet(Request r)
        {
            if (r.Account == null) return new { responseStatus = NotLoggedIn };
            int betType = int.Parse(r["BetType"]), gate = int.Parse(r["LocationID"]);
            long stake = (long)Math.Pow(10, 2 + int.Parse(r["RoomID"]));
            SodoGames.TryGetValue(r.Account, out var game);
            bool ok = betType == 0 ? game == null && r.Account.NormelorBalance >= stake
                : game != null && (betType == 1 ? game.Rates.TryGetValue(gate, out var gateRate) && gateRate > 0
                : betType == 2 ? game.DumpCart >= 5 : betType == 3 ? game.BankHalf == 1 : game.Step > 1);
            if (!ok) return new { responseStatus = StepRefused };

            if (betType == 0)
            {
                SodoGames[r.Account] = game = new SodoGame { Step = 1, Prize = stake };
                r.Account.NormelorBalance -= stake;
                SodoDraw(game);
            }
            else if (betType == 1)
            {
                int last = game.Number;
                double rate = game.Rates[gate];
                SodoDraw(game);
                if (SodoWins(gate, last, game.Number))
                {
                    game.Prize = (long)Math.Floor(game.Prize * rate);
                    game.Step++;
                    game.DumpCart++;
                    game.BankHalf = 1;
                }
                else
                {
                    game.Step = 0;
                    game.Prize = 0;
                }
            }
            else if (betType == 2)
            {
                game.DumpCart = 0;
                SodoDraw(game);
            }
            else if (betType == 3)
            {
                r.Account.NormelorBalance += game.Prize / 2;
                game.Prize -= game.Prize / 2;
                game.BankHalf = 0;
            }
            else
            {
                r.Account.NormelorBalance += game.Prize;
                game.Step = 0;
            }
            if (game.Step == 0) SodoGames.Remove(r.Account);
            SodoSteps.Add(new KeyValuePair<Account, object>(r.Account, new
            {
                turnID = SodoSteps.Count + 1, createdDate = DateTime.Now, step = game.Step, locationID = gate, number = game.Number, prizeValue = game.Prize, betType
            }));
            return new
            {
                responseStatus = 1, balance = r.Account.NormelorBalance, number = game.Number, step = game.Step, prizeValue = game.Prize, bankHalf = game.BankHalf,
                dumpCart = game.DumpCart, locationList = game.Step == 0 ? null : game.Rates.Select(x => new { locationID = x.Key, rate = x.Value }).ToList()
            };
        }

        /// <summary>The HiLo event board: EventType 1 the wins of EventDate (MM/dd/yyyy), 2 all wins up to it; the best first.</summary>
        object HiLoEventBoard(Request r)
        {
            var date = DateTime.ParseExact(r["EventDate"], "MM/dd/yyyy", CultureInfo.InvariantCulture);
            return HiLoWins.Where(w => r["EventType"] == "1" ? w.FinishedTime.Date == date : w.FinishedTime.Date <= date)
                .OrderByDescending(w => w.PrizeValue).Take(int.Parse(r["TopCount"]))
                .Select((w, i) => new { Position = i + 1, w.Nickname, w.CardWinData, w.PrizeValue, w.FinishedTime }).ToList();
        }

        /// <summary>The event day, sent after the slot's name as MM/dd/yyyy.</summary>
        static DateTime EventDate(Request r)
        {
            return DateTime.ParseExact(string.Join("/", r.Path.Split('/').Skip(1)), "MM/dd/yyyy", CultureInfo.InvariantCulture);
        }

        List<object> Tickets(Request r, Func<MiniPokerTicket, bool> match)
        {
            return MiniPokerTickets.Where(t => t.Date == EventDate(r) && match(t)).OrderBy(t => t.PrizeId == 0 ? int.MaxValue : t.PrizeId)
                .Select(t => (object)new { t.PrizeId, t.Nickname, t.PrizeValue, t.TicketName }).ToList();
        }

        List<MiniGameRound> Last(List<MiniGameRound> rounds, Request r)
        {
            return Enumerable.Reverse(rounds).Take(int.Parse(r["top"])).ToList();
        }

        /// <summary>A page of 10, the newest first, as {totalCount, list}.</summary>
        static object Page<T>(IEnumerable<T> items, Request r, Func<T, object> row)
        {
            var all = items.Reverse().ToList();
            int page = int.Parse(r["page"]);
            return new { totalCount = all.Count, list = all.Skip((page - 1) * 10).Take(10).Select(row).ToList() };
        }

        static object TopWinners(IEnumerable<MiniGameRound> rounds)
        {
            return rounds.GroupBy(x => x.Account.NickName).Select(g => new { nickname = g.Key, totalAmount = g.Sum(x => x.Prize) })
                .Where(x => x.totalAmount > 0).OrderByDescending(x => x.totalAmount).Take(10).ToList();
        }
    }
}
