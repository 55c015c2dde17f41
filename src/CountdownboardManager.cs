/*
 * Keeps one countdown board per name, each cloned from a template object that the constructor
 * finds in the scene; UpdateCountdownBoard restarts an existing board or creates and starts a new
 * one, and ClearAllCounter destroys the boards and empties the registry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Assets.Scripts.R2Core;

 public  class CountdownBoardManager : Singleton<CountdownBoardManager>
{
    public GameObject _Instance; 
    string _CountdownPath = "Prefabs/CountdownBoard.prefab";
    Dictionary<string, GameObject> _countDownList = new Dictionary<string, GameObject>();

    public CountdownBoardManager()
    {
        _Instance = GameObject.Find("GameRoot/Timers/CountdownBoard");
    }
    public void ClearAllCounter()
    {
        // Registered clones sit beside the template rather than under it, so they are destroyed
        // separately below.
        U3DUtils.RemoveAllChild(_Instance.transform);
        foreach (GameObject board in _countDownList.Values)
        {
            if (board != null)
                GameObject.Destroy(board);
        }
        _countDownList.Clear();
    }
    public void UpdateCountdownBoard(string name,int cdTime, Action onTimer = null, Action onEnd = null)
    {
        GameObject _countdownboard = null;
        // A repeated name only restarts the board with the new time; the callbacks given now are
        // ignored and the first ones stay. A registered board that was destroyed is neither
        // restarted nor replaced.
        if (_countDownList.ContainsKey(name))
        {
            _countdownboard = _countDownList[name];
            if (_countdownboard != null)
            {
                CountdownBoard _countdown = _countdownboard.GetComponent<CountdownBoard>();
                _countdown.RestartTimer(cdTime);
            }
        }

        else
        {
            _countdownboard = GameObject.Instantiate(_Instance) as GameObject;
            _countdownboard.transform.parent = _Instance.transform.parent;
            _countdownboard.transform.localScale = Vector3.one;
            _countdownboard.name = name;
            _countdownboard.gameObject.SetActive(true);

            _countDownList.Add(name, _countdownboard);

            if (_countdownboard != null)
            {
                CountdownBoard _countdown = _countdownboard.GetComponent<CountdownBoard>();
                _countdown.StartTimer(cdTime, onTimer, onEnd);
            }
        }
    }
}
