/// <summary>The signed-in account: its name, how it signed in ("3" own account, "4" Facebook) and its bindings.</summary>
public class LoginData
{
    public string AccName;
    public string loginType;
    /// <summary>Bindings the server reports (W2C_ACCOUNT_BIND_STATE), 1 = bound.</summary>
    public byte isBindR2;
    public byte isBindFb;
    /// <summary>Bindings the sign-in SDK reports, 1 = bound.</summary>
    public byte isSdkBindR2;
    public byte isSdkBindFb;

    public bool IsAccountBinded { get { return isBindR2 == 1 || isBindFb == 1 || isSdkBindR2 == 1 || isSdkBindFb == 1; } }
}
