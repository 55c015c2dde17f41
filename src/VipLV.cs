using UnityEngine;

/// <summary>The VIP badge: shows the player's VIP level.</summary>
public class VipLV : MonoBehaviour
{
    public UILabel lvLabel;

    public void UpdateLv()
    {
        lvLabel.text = Singleton<GameData>.Instance.playerData.iVipLv.ToString();
    }
}
