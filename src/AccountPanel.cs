/*
 * Shows the account entry panel filled with the saved account name and copies that name into the
 * login data. The start button passes the name to the login window.
 */
using OBRANOR;
using System;
using UnityEngine;

public class AccountPanel : MonoBehaviour
{
    public UIInput accountInput;
    public UIButton StarBtn;

    string accountName;
    string password;
    DateTime now;

    void Awake()
    {
        EventDelegate.Add(StarBtn.onClick, OnStartClick);        
    }

    public void Show()
    {
        Singleton<SettingManager>.Instance.GetAccount(out accountName);
        Singleton<GameData>.Instance.loginData.AccName = accountName;        
        accountInput.value = accountName;
        gameObject.SetActive(true);
    }    

    public void Close()
    {
        gameObject.SetActive(false);
    }    

    void OnStartClick()
    {
        // Reads the input field rather than accountName, so any edits made after Show are what the
        // login window receives.
        Singleton<UIManager>.Instance.getWindow<LoginWindow>().Login(accountInput.value);
    }
}
