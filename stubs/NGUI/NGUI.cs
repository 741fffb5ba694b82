// Stand-in for NGUI: labels, sprites, a grid that lays out its active children, a popup list, event
// delegates, alpha and position tweens, and a localization that reads the game's Localization.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 1;

    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                transform.GetChild(i).localPosition = new Vector3(cellWidth * index++, 0);
            }
        }
    }
}

public class EventDelegate
{
    public delegate void Callback();

    public Callback callback;

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        list.Add(new EventDelegate { callback = callback });
    }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string selection;

    public string value
    {
        get { return selection; }
        set
        {
            selection = value;
            current = this;
            onChange.ToList().ForEach(d => d.callback());
        }
    }

    public void Clear()
    {
        items.Clear();
    }

    /// <summary>
    /// A click opens the list and takes the item after the selected one.
    /// </summary>
    void OnClick()
    {
        value = items[(items.IndexOf(selection) + 1) % items.Count];
    }
}

public class UITweener : MonoBehaviour
{
    public float duration = 0.5f;
    public float factor;
    int direction;

    public void PlayForward()
    {
        direction = 1;
    }

    public void PlayReverse()
    {
        direction = -1;
    }

    void Update()
    {
        if (direction == 0)
        {
            return;
        }
        factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0, 1);
        Sample(factor);
    }

    protected virtual void Sample(float factor)
    {
    }
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to = 1;
    public float value;

    protected override void Sample(float factor)
    {
        value = from + (to - from) * factor;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}

/// <summary>
/// Languages come from the header of Localization.txt (KEY,English,...); the chosen one is saved.
/// </summary>
public static class Localization
{
    public static string[] knownLanguages
    {
        get { return File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt")).First().Split(',').Skip(1).ToArray(); }
    }

    public static string language
    {
        get { return PlayerPrefs.GetString("Language", knownLanguages[0]); }
        set { PlayerPrefs.SetString("Language", value); }
    }
}
