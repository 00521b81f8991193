using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The portal's shared helpers.
/// </summary>
public static partial class Utils
{
    /// <summary>
    /// The lower-case hex MD5 of the UTF-8 text, as the login and sign-up send it next to the password.
    /// </summary>
    public static string MD5(string input)
    {
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty));
            var sb = new StringBuilder();
            foreach (var b in hash) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }

    /// <summary>A whole number with its thousands grouped by dots: 1234567 is "1.234.567".</summary>
    public static string NumberGroup(this long number)
    {
        return number.ToString("#,0", CultureInfo.InvariantCulture).Replace(',', '.');
    }

    /// <summary>"RRGGBB" or "RRGGBBAA", with or without '#'.</summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        Func<int, float> part = i => int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber) / 255f;
        return new Color(part(0), part(2), part(4), hex.Length >= 8 ? part(6) : 1f);
    }

    /// <summary>Makes action the button's one click listener.</summary>
    public static void ClickListener(this Button button, UnityAction action)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(action);
    }

    public static IEnumerator FadeIn(Graphic graphic, float time)
    {
        return Fade(graphic, 0, 1, time);
    }

    public static IEnumerator FadeOut(Graphic graphic, float time)
    {
        return Fade(graphic, 1, 0, time);
    }

    private static IEnumerator Fade(Graphic graphic, float from, float to, float time)
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, Mathf.Lerp(from, to, t / time));
            yield return null;
        }
        graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, to);
    }

    public static void Log(string message)
    {
        Debug.Log(message);
    }

    /// <summary>A count of seconds as "hh:mm:ss".</summary>
    public static string SecondToDateTime(long seconds)
    {
        var time = TimeSpan.FromSeconds(Math.Max(0, seconds));
        return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    /// <summary>
    /// The text of a server message: its content (or, with none, its code) with {0}, {1}... replaced by the
    /// parameters.
    /// </summary>
    public static string MappingMessage(int code, List<string> prms, string content)
    {
        var text = string.IsNullOrEmpty(content) ? code.ToString() : content;
        if (prms == null) return text;
        for (int i = 0; i < prms.Count; i++) text = text.Replace("{" + i + "}", prms[i]);
        return text;
    }
}

// The namespace that PromotionGameConfig imports; the shared helpers above are global.
namespace Assets.Scripts.Common
{
}
