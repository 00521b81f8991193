/*
 * Keeps a number in _curNum and writes it to the sibling Text through Utils.NumberGroup. SetTo
 * writes the number at once. StartIncreaseTo counts from the current number to a target, and
 * StartSetValueWithDelay writes after a wait. Only one coroutine is kept in _running, and each
 * changing call first runs Stop, so a new call cancels the old animation. When the object is
 * inactive in the hierarchy, no coroutine can run, so the final value is written at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Text that shows a number grouped by thousands, and can count up or down to a new value over a few frames.
/// </summary>
[RequireComponent(typeof(Text))]
public class TextNumberHelper : MonoBehaviour
{
    private long _curNum;
    private Coroutine _running;

    private Text Label
    {
        get { return GetComponent<Text>() ?? gameObject.AddComponent<Text>(); }
    }

    public long GetValue()
    {
        return _curNum;
    }

    /// <summary>
    /// This sets where the next count starts without touching the text.
    /// </summary>
    public void SetCurNum(long value)
    {
        _curNum = value;
    }

    public void SetTo(long value)
    {
        Stop();
        _curNum = value;
        Label.text = Utils.NumberGroup(value);
    }

    public void SetToNull()
    {
        Stop();
        _curNum = 0;
        Label.text = string.Empty;
    }

    public void StartIncreaseTo(long value, float time = 1f)
    {
        Stop();
        if (!gameObject.activeInHierarchy)
        {
            SetTo(value);
            return;
        }
        _running = StartCoroutine(IncreaseTo(_curNum, value, time));
    }

    public void IncreaseFromZeroTo(long value, float time = 1f)
    {
        SetTo(0);
        StartIncreaseTo(value, time);
    }

    public void StartSetValueWithDelay(long value, float delay = 1f)
    {
        Stop();
        if (!gameObject.activeInHierarchy)
        {
            SetTo(value);
            return;
        }
        _running = StartCoroutine(SetWithDelay(value, delay));
    }

    private IEnumerator SetWithDelay(long value, float delay)
    {
        yield return new WaitForSeconds(delay);
        SetTo(value);
    }

    private IEnumerator IncreaseTo(long from, long to, float time)
    {
        float elapsed = 0;
        while (elapsed < time)
        {
            elapsed += Time.deltaTime;
            // For example, counting from 0 to 1000 over 1 second, 0.25 seconds in, gives 250.
            // Clamp01 keeps the last frame from overshooting past the target.
            _curNum = from + (long)((to - from) * Mathf.Clamp01(elapsed / time));
            Label.text = Utils.NumberGroup(_curNum);
            yield return null;
        }
        // Clearing _running first means the Stop inside SetTo has nothing to stop.
        _running = null;
        SetTo(to);
    }

    private void Stop()
    {
        if (_running != null) StopCoroutine(_running);
        _running = null;
    }
}
