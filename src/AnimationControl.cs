/*
 * Maps each animation clip to a short state key and plays clips by key or by index, passing the
 * last played key to FinishAction when OnFinish is called. Awake builds the map once, so Play and
 * Stop depend on it running first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimationControl : MonoBehaviour
{
    private string _currentState;
    private Dictionary<string, string> _stateList;

    private Animator _animator;
    // Use this for initialization
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        _currentState = "Idle";
        _stateList = new Dictionary<string, string>();
        _animator = GetComponent<Animator>();

        CreateStateList();
    }

    private void CreateStateList()
    {
        int length = _animator.runtimeAnimatorController.animationClips.Length;

        for (int i = 0; i < length; i++)
        {
            string clipName = _animator.runtimeAnimatorController.animationClips[i].name;

            string[] splited = clipName.Split('_');

            // The key is the text after the last underscore: "Hero_Run" gives "Run", and a name
            // with no underscore keys itself. When two clips share a key, the first one found
            // wins.
            if (splited.Length >= 1 && !_stateList.ContainsKey(splited[splited.Length - 1]))
            {
                _stateList.Add(splited[splited.Length - 1], clipName);
            }
        }
    }

    public void Stop()
    {
        _animator.StopPlayback();
        if (_stateList.ContainsKey("Idle"))
        {
            _animator.Play(_stateList["Idle"], -1, 0);
        }
    }

    public void Play(string playState)
    {
        if (_stateList.ContainsKey(playState))
        {
            _currentState = playState;
            _animator.StopPlayback();
            // Layer -1 with normalized time 0 restarts the clip from its beginning.
            _animator.Play(_stateList[playState], -1, 0);
        }
    }

    public void Play(int clipIndex)
    {
        if (clipIndex < 0 || _stateList.Count <= clipIndex)
        {
            Debug.LogError("Cannot Find Clip in " + gameObject.name);
            return;
        }
        // The index counts keys in the dictionary's enumeration order.
        _currentState = _stateList.Keys.ToList()[clipIndex];
        _animator.StopPlayback();
        _animator.Play(_stateList[_stateList.Keys.ToList()[clipIndex]], -1, 0);
    }

    public void OnFinish()
    {
        // Stop leaves _currentState unchanged, so this reports the key played before Stop.
        if (FinishAction != null)
            FinishAction(_currentState);
    }

    public Action<string> FinishAction;
}
