/*
 * Keeps a reused pool of roll elements cloned from a template and shows at most the first ten
 * entries of a history list. Entry 0 is marked as the most recent.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Sicbo;
using UnityEngine;

public class SicboStatiticsManager : MonoBehaviour {

    /// <summary>
    /// The template is never placed in the pool; clones go under the same parent.
    /// </summary>
    public SicboStatiticsElement tempStatitics;

    private List<SicboStatiticsElement> _lsStatiticsElement = new List<SicboStatiticsElement>();
	void Start () {
		
	}

    public void UpdateStatitics(List<SicboHistoryAccountResponse> lsHistory)
    {
        // Hiding everything first makes each GetStatiticsElement call return the next hidden
        // pooled element, since each one is activated right after it is taken.
        Reset();
        var maxValue = lsHistory.Count;
        if (lsHistory.Count > 10)
        {
            maxValue = 10;
        }
        for (int i = 0; i < maxValue; i++)
        {
            var element = GetStatiticsElement();
            element.gameObject.SetActive(true);
            element.SetData(lsHistory[i], i == 0);
        }
    }

    public void Reset()
    {
        for (int i = 0; i < _lsStatiticsElement.Count; i++)
        {
            _lsStatiticsElement[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reuses the first inactive pooled element. Only when none is free does it clone the template
    /// at local zero with unit scale.
    /// </summary>
    private SicboStatiticsElement GetStatiticsElement()
    {
        for (int i = 0; i < _lsStatiticsElement.Count; i++)
        {
            if (!_lsStatiticsElement[i].gameObject.activeSelf)
                return _lsStatiticsElement[i];
        }

        var newObj = Instantiate(tempStatitics);
        newObj.transform.SetParent(tempStatitics.transform.parent);
        newObj.transform.localScale = Vector3.one;
        newObj.transform.localPosition = Vector3.zero;
        _lsStatiticsElement.Add(newObj);
        return newObj;
    }
    // Update is called once per frame
    void Update () {
		
	}
}
