/*
 * Stands in for the server in trial Sodo. Bet takes the same step codes as
 * SodoManager.UpdateStepInGame, changes the running game and the balance, and returns the game.
 * Draw picks the next number from 1-48. It then prices gates 1-11 by how many of the 48 numbers
 * would win against that draw.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.SoDo;
using UnityEngine;

/// <summary>
/// Offline trial of Sodo: draws the numbers 1-48 locally, pays a picked gate at its rate and keeps the
/// balance and the running game in fields.
/// </summary>
public class SodoTrialManager : MonoBehaviour
{
    public const int MaxNumber = 48;
    public long balance;
    public long betValue = 10000;

    /// <summary>
    /// The last draw, kept across a lost game, so the next pick is judged against it.
    /// </summary>
    private int _number;
    private SodoStepBetData _game;

    public void InitNewGame()
    {
        balance = 100000000;
        _game = null;
    }

    public SodoStepBetData Bet(int betType, int locationID)
    {
        if (betType == 0)
        {
            // Start: the stake leaves the balance and becomes the first prize, at step 1.
            balance -= betValue;
            _game = new SodoStepBetData { step = 1, prizeValue = betValue };
            Draw();
        }
        else if (betType == 1)
        {
            var rate = _game.locationList.Find(x => x.locationID == locationID).rate;
            int last = _number;
            Draw();
            // The pick is judged on the number drawn before it (last) and the one just drawn.
            if (IsWin(locationID, last, _number))
            {
                // Example: prize 10000 at rate 1.9 becomes 19000; the floor drops any fraction.
                _game.prizeValue = (long)System.Math.Floor(_game.prizeValue * rate);
                _game.step++;
                _game.dumpCart++;
                _game.bankHalf = 1;
            }
            else
            {
                // A loss gives a new game with step 0 and prize 0 that keeps the drawn number.
                // SodoManager reads step 0 after a pick as a lost pick.
                _game = new SodoStepBetData { number = _number };
            }
        }
        else if (betType == 2)
        {
            // Dumping the cart zeroes the dump count and redraws, with no win check.
            _game.dumpCart = 0;
            Draw();
        }
        else if (betType == 3)
        {
            // With an odd prize, 10001 banks 5000 and leaves 5001 in play.
            balance += _game.prizeValue / 2;
            _game.prizeValue -= _game.prizeValue / 2;
            _game.bankHalf = 0;
        }
        else
        {
            balance += _game.prizeValue;
            // Finish pays the prize into the balance. The new game keeps the prize value, so the
            // end message can still read it.
            _game = new SodoStepBetData { number = _number, prizeValue = _game.prizeValue };
        }
        // Every branch's returned game carries the balance as it stands after the step.
        _game.balance = balance;
        return _game;
    }

    private void Draw()
    {
        _number = Random.Range(1, MaxNumber + 1);
        _game.number = _number;
        _game.locationList = new List<SodoLocation>();
        for (int id = 1; id <= 11; id++)
        {
            int wins = 0;
            for (int n = 1; n <= MaxNumber; n++)
                if (IsWin(id, _number, n))
                    wins++;
            // Rate is 0.95*48/wins, rounded to 2 places. If 24 is drawn, gate 1 (up) wins on
            // 25-48, so 0.95*48/24 = 1.9. A gate with no winning number gets rate 0.
            _game.locationList.Add(new SodoLocation { locationID = id, rate = wins == 0 ? 0 : System.Math.Round(0.95 * MaxNumber / wins, 2) });
        }
    }

    /// <summary>
    /// Gates 1 up and 2 down; 3 red, 4 green, 5 yellow (number mod 3 is 1, 0, 2); 6-8 and 9-11 a colour and
    /// up or down.
    /// </summary>
    private static bool IsWin(int locationID, int last, int next)
    {
        // An equal draw is neither up nor down, so gates 1, 2 and 6-11 lose on a repeated number.
        bool up = next > last;
        bool down = next < last;
        // Remainder 1 is gate 3, 0 is gate 4 and 2 is gate 5.
        int colour = next % 3 == 1 ? 3 : next % 3 == 0 ? 4 : 5;
        if (locationID == 1)
            return up;
        if (locationID == 2)
            return down;
        if (locationID <= 5)
            return colour == locationID;
        // Gates 6-8 are colour gates 3-5 plus up; gates 9-11 below are colour gates 3-5 plus down.
        if (locationID <= 8)
            return up && colour == locationID - 3;
        return down && colour == locationID - 6;
    }
}
