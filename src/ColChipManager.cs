/*
 * Draws a vertical stack of identical chip images. Init hides every pooled row, picks the sprite
 * for the chip type, then activates count rows. GetChip reuses the first inactive pooled object
 * and creates a new one under this transform only when all are active. The pool therefore grows to
 * the largest count requested and never shrinks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColChipManager : MonoBehaviour
{
    public GameObject RowChip;

    private Sprite _tempSprite;
    private readonly List<GameObject> _poolChips = new List<GameObject>();

    private GameObject GetChip()
    {
        for (var i = 0; i < _poolChips.Count; i++)
        {
            if (!_poolChips[i].activeInHierarchy)
            {
                return _poolChips[i];
            }
        }
        var go = Instantiate(RowChip);
        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;
        // New rows start inactive. Init activates each returned row before asking for the next, so
        // GetChip never hands back the same row twice.
        go.SetActive(false);
        _poolChips.Add(go);
        return go;
    }

    public void Init(int type, int count)
    {
        gameObject.SetActive(true);
        foreach (var chip in _poolChips)
        {
            chip.SetActive(false);
        }

        _tempSprite = Utils.ConvertChip(type);
        for (var i = 0; i < count; i++)
        {
            var chip = GetChip();
            chip.SetActive(true);
            // Rows rise 3 units apart: row 0 sits at y 0 and row 4 at y 12. A count of 0 leaves
            // the column active but empty.
            chip.transform.localPosition = new Vector3(0, i*3, 0);
            chip.GetComponent<Image>().sprite = _tempSprite;
        }
    }
}
