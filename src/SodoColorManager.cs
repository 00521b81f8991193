/*
 * Lights the first N images of a row with active sprites, or returns all of them to inactive
 * sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SodoColorManager : MonoBehaviour
{
    public List<Image> lsColor;
    public List<Sprite> lsActive;
    public List<Sprite> lsInActive;

    private void Start()
    {
    }

    /// <summary>
    /// Higher images keep their sprite, so call Reset first to clear them.
    /// </summary>
    public void SetColor(int color)
    {
        for (int i = 0; i < color; i++)
        {
            lsColor[i].sprite = lsActive[i];
        }
    }

    public void Reset()
    {
        for (int i = 0; i < lsColor.Count; i++)
        {
            lsColor[i].sprite = lsInActive[i];
        }
    }

    private void Update()
    {
    }
}
