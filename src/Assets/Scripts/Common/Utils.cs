using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

    /// <summary>A big number shortened: 1500 is "1.5K", 2000000 is "2M".</summary>
    public static string NumberShort(long number)
    {
        if (Math.Abs(number) >= 1000000000) return (number / 1000000000d).ToString("0.#", CultureInfo.InvariantCulture) + "B";
        if (Math.Abs(number) >= 1000000) return (number / 1000000d).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        if (Math.Abs(number) >= 1000) return (number / 1000d).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        return number.ToString(CultureInfo.InvariantCulture);
    }

    public static void Enable(this Button button, bool enable = true)
    {
        button.interactable = enable;
    }

    public static void Disable(this Button button)
    {
        button.interactable = false;
    }

    /// <summary>Enables the button and shows its image at full colour; disabled, the image is greyed.</summary>
    public static void EnableWithSprite(Button button, bool enable = true)
    {
        button.interactable = enable;
        if (button.targetGraphic != null) button.targetGraphic.color = enable ? Color.white : Color.gray;
    }

    public static void DisableWithSprite(Button button)
    {
        EnableWithSprite(button, false);
    }

    public static void SetAlpha(Graphic graphic, float alpha, float time = 0)
    {
        graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, alpha);
    }

    /// <summary>Moves the object to a local position over time seconds, then hides it.</summary>
    public static IEnumerator MoveNHide(Transform target, Vector3 localPosition, float time)
    {
        var from = target.localPosition;
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            target.localPosition = Vector3.Lerp(from, localPosition, t / time);
            yield return null;
        }
        target.localPosition = localPosition;
        target.gameObject.SetActive(false);
    }

    /// <summary>The chip image of a chip value.</summary>
    public static Sprite ConvertChip(int type)
    {
        return Resources.Load<Sprite>("Chips/" + type);
    }

    /// <summary>A chat name coloured by rank: admins red, VIPs gold, others white.</summary>
    public static string MakeNickNameColor(int vip, string nickName, int admin)
    {
        var color = admin > 0 ? "#ff3b3b" : vip > 0 ? "#ffd800" : "#ffffff";
        return "<color=" + color + ">" + nickName + "</color>";
    }

    /// <summary>A chat text as shown: only VIPs may style it, the others' rich-text tags are shown as typed.</summary>
    public static string ReplaceMessage(int vip, string content)
    {
        if (content == null || vip > 0) return content;
        return content.Replace("<", "‹").Replace(">", "›");
    }

    /// <summary>Reads a comma list of numbers ("3,7,1") into the list, at most count of them.</summary>
    public static void ConvertSlot(string data, List<int> list, int count)
    {
        foreach (var item in (data ?? string.Empty).Split(',').Take(count)) list.Add(int.Parse(item));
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
