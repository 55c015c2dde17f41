/*
 * Fills a reward panel from a list of prizes. Each overload writes the hint label, then clones the
 * hidden reward template under the grid once per prize and sets its item and count. It repositions
 * the grid last so the clones are laid out together.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;

public class EXShopLvPackContent : MonoBehaviour 
{
	private UILabel getPrizeConLabel
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(this.transform, "Hint/Label").GetComponent<UILabel>(); } }

	private UIGrid prizeGrid
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(this.transform, "Grid").GetComponent<UIGrid>(); } }

	private GameObject prizePrefab
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(this.transform, "RewardItemPrefab"); } }

	public void InitPackContents(List<R2CfgShopLv> prizeCfgs, int level, bool own)
	{
		// An empty config list returns before the label or grid is touched.
		if (prizeCfgs.Count == 0)
			return;
		string textContent = LanguageRead.TextById("shoping1018", level.ToString());
		// The second hint text is appended only when the player's level has reached the pack level
		// and own is true.
		if(Singleton<GameData>.Instance.playerData.iLv >= level && own)
			textContent += LanguageRead.TextById("shoping1019");
		getPrizeConLabel.text = textContent;
		for (int i = 0; i < prizeCfgs.Count; i++) 
		{
			R2CfgShopLv prizeItem = prizeCfgs[i];
			GameObject prizeObject = Object.Instantiate(prizePrefab, Vector3.zero, Quaternion.identity) as GameObject;
			prizeObject.SetActive(true);
			prizeObject.transform.SetParent(prizeGrid.transform);
			prizeObject.transform.localScale = Vector3.one;
			prizeObject.transform.localPosition = Vector3.zero;

			RewardItem contentItem = prizeObject.GetComponent<RewardItem>();
			contentItem.UpdateInfo(prizeItem.itemId, prizeItem.num, false, true, false);
		}
		prizeGrid.Reposition();
	}

	/// <summary>
	/// prizeNums is read at the same index as prizeIds, so it must be at least as long or the loop
	/// throws; the label is set even when there are no prizes.
	/// </summary>
	public void InitPackContents(List<int> prizeIds, List<int> prizeNums, string hintLan)
	{
		getPrizeConLabel.text = hintLan;
		for (int i = 0; i < prizeIds.Count; i++) 
		{
			int prizeID = prizeIds[i];
			int prizeNum = prizeNums[i];
			GameObject prizeObject = Object.Instantiate(prizePrefab, Vector3.zero, Quaternion.identity) as GameObject;
			prizeObject.SetActive(true);
			prizeObject.transform.SetParent(prizeGrid.transform);
			prizeObject.transform.localScale = Vector3.one;
			prizeObject.transform.localPosition = Vector3.zero;
			
			RewardItem contentItem = prizeObject.GetComponent<RewardItem>();
			contentItem.UpdateInfo(prizeID, prizeNum, false, true, false);
		}
		prizeGrid.Reposition();
	}
}
