/*
 * Shows one countdown tick per call, choosing the elite graphic or a numbered sprite and replaying
 * the scale tween from the start; OnCountdownExit hides both.
 */
using UnityEngine;

public class BattleCountdown : MonoBehaviour {
  public SpriteSwitch CountdownSprite;
  public GameObject EliteCountdown;
  public TweenScale CountdownTweenScale;
  
  public void OnCountdown(CommEnum.ENUM_BTLTYPE btlType, int c) {
    // Only elite PVE battles at c=3 use the elite object; otherwise sprite c+1 is shown, so c=2
    // selects sprite 3.
    if (btlType == CommEnum.ENUM_BTLTYPE.BTLTYPE_PVE_ELITE && c == 3) {
      CountdownSprite.gameObject.SetActive(false);
      EliteCountdown.SetActive(true);
    } else {
      EliteCountdown.SetActive(false);
      CountdownSprite.gameObject.SetActive(true);
      CountdownSprite.ChangeSprite(c+1);
    }

    CountdownTweenScale.ResetToBeginning();
    CountdownTweenScale.PlayForward();
  }
  
  public void OnCountdownExit() {
    CountdownSprite.gameObject.SetActive(false);
    EliteCountdown.gameObject.SetActive(false);
  }
}
