/*
 * Builds the roulette gate list. Init starts a fresh list and adds gates in a fixed order, so each
 * gate's id is its position plus one, then returns the list. Each gate has a name, a payout
 * multiplier and the numbers it covers. Its minimum is minBet. Its maximum is maxBetNumber for
 * single numbers and small groups, and maxBetOther for outside bets. Init makes 151 gates in all.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Model.Roulette;
using UnityEngine;

/// <summary>
/// The roulette table's bet gates, by the ids the gate elements carry: 1-36 the numbers and 37 the zero,
/// then dozens, columns, low/high, even/odd, red/black, and the splits, streets, corners and lines.
/// </summary>
public class RouletteConfigBetGate : MonoBehaviour
{
    public long minBet = 1000;
    public long maxBetNumber = 5000000;
    public long maxBetOther = 50000000;

    private static readonly int[] RedNumbers = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

    private List<RouletteBetGateInfoModel> _gates;

    public List<RouletteBetGateInfoModel> Init()
    {
        _gates = new List<RouletteBetGateInfoModel>();
        // Numbers come first, so gates 1-36 have ids equal to their numbers. The zero gate is id
        // 37 and lists 37, not 0, in its groups.
        for (int n = 1; n <= 36; n++)
            Add(n.ToString(), 35, maxBetNumber, n);
        Add("0", 35, maxBetNumber, 37);

        // Numbers runs the predicate before d changes, so each dozen gets its own numbers; d = 1
        // gives 13-24.
        for (int d = 0; d < 3; d++)
            Add((d * 12 + 1) + "-" + (d * 12 + 12), 2, maxBetOther, Numbers(n => (n - 1) / 12 == d));
        // Column c holds n with (n-1)%3 == c; column 1 is 1, 4, …, 34.
        for (int c = 0; c < 3; c++)
            Add("Cột " + (c + 1), 2, maxBetOther, Numbers(n => (n - 1) % 3 == c));
        Add("1-18", 1, maxBetOther, Numbers(n => n <= 18));
        Add("19-36", 1, maxBetOther, Numbers(n => n > 18));
        Add("Chẵn", 1, maxBetOther, Numbers(n => n % 2 == 0));
        Add("Lẻ", 1, maxBetOther, Numbers(n => n % 2 == 1));
        Add("Đỏ", 1, maxBetOther, Numbers(n => Array.IndexOf(RedNumbers, n) >= 0));
        Add("Đen", 1, maxBetOther, Numbers(n => Array.IndexOf(RedNumbers, n) < 0));

        // Side-by-side splits skip n that is a multiple of 3, the end of a row, so 3-4 is never a
        // gate. This makes 24 gates, ids 50-73.
        for (int n = 1; n <= 35; n++)
            if (n % 3 != 0)
                Add(n + "-" + (n + 1), 17, maxBetNumber, n, n + 1);
        // Splits with the number three higher, n from 1 to 33: 33 gates, ids 74-106.
        for (int n = 1; n <= 33; n++)
            Add(n + "-" + (n + 3), 17, maxBetNumber, n, n + 3);
        // Streets n, n+1, n+2 for n = 1, 4, …, 34: 12 gates, ids 107-118.
        for (int n = 1; n <= 34; n += 3)
            Add(n + "-" + (n + 2), 11, maxBetNumber, n, n + 1, n + 2);
        // Corners n, n+1, n+3, n+4 for n not a multiple of 3: 22 gates, ids 119-140.
        for (int n = 1; n <= 32; n++)
            if (n % 3 != 0)
                Add(n + "-" + (n + 4), 8, maxBetNumber, n, n + 1, n + 3, n + 4);
        // Six-number lines for n = 1, 4, …, 31: 11 gates, ids 141-151.
        for (int n = 1; n <= 31; n += 3)
            Add(n + "-" + (n + 5), 5, maxBetNumber, n, n + 1, n + 2, n + 3, n + 4, n + 5);
        return _gates;
    }

    /// <summary>
    /// The id comes from the list's count, so reordering the Add calls renumbers every later gate.
    /// </summary>
    private void Add(string name, int multi, long max, params int[] groups)
    {
        _gates.Add(new RouletteBetGateInfoModel
        {
            id = _gates.Count + 1,
            name = name,
            min = minBet,
            max = max,
            multi = multi,
            groups = new List<int>(groups)
        });
    }

    private static int[] Numbers(Predicate<int> match)
    {
        var numbers = new List<int>();
        for (int n = 1; n <= 36; n++)
            if (match(n))
                numbers.Add(n);
        return numbers.ToArray();
    }
}
