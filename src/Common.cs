using System.Collections;

/// <summary>Game-wide steps called from settings.</summary>
public class Common : Singleton<Common>
{
    /// <summary>
    /// After a language change: logs on again (GameLogic.AutoLogon) one frame later, once the caller
    /// has finished with its windows, so that everything is loaded again in the new language.
    /// </summary>
    public void DelayNetWork()
    {
        GameManager.Instance.StartCoroutine(AutoLogonLater());
    }

    private IEnumerator AutoLogonLater()
    {
        yield return null;
        Singleton<GameLogic>.Instance.AutoLogon();
    }
}
