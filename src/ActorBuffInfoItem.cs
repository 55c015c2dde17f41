/// <summary>
/// Holds the four NGUI widgets that ActorBuffInfo.ShowBuff fills per buff row.
/// </summary>
public class ActorBuffInfoItem : UnityEngine.MonoBehaviour
{
    public UISprite BuffIcon;
    public UILabel LeftTurns;
    public UILabel BuffName;
    public UILabel BuffDescription;
}
