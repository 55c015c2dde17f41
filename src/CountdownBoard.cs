/*
 * Runs a per-second countdown coroutine: StartTimer stores the count and both callbacks, while
 * RestartTimer stops running coroutines and resets only the count, keeping the earlier callbacks.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

/** 倒计时面板
 */
public class CountdownBoard : MonoBehaviour {
    private IEnumerator DoCountDown()
    {
        // Each pass waits one second, calls onTimer, then decrements; a start of 3 gives three
        // ticks, and onEnd fires only if the count lands exactly on 0.
        while (_time > 0)
        {
            yield return new WaitForSeconds(1);

            if (_onTimer != null)
                _onTimer();
            _time--;
        }

        if (_time == 0)
        {
            StopAllCoroutines();
            if (_onEnd != null)
                _onEnd();
        }
    }

    float _time = 0;
    Action _onTimer = null;
    Action _onEnd = null;

    Transform timerTrs;

    void Awake() 
    {
    }

    public void StartTimer(float time, Action onTimer = null, Action onEnd = null)
    {
        _time = time;
        _onTimer = onTimer;
        _onEnd = onEnd;
        StartCoroutine(DoCountDown());
    }

    public void RestartTimer(float time)
    {
        StopAllCoroutines();
        _time = time;
        StartCoroutine(DoCountDown());
    }
}
