/*
 * Fills one reward row: reads the config entry for position index+1, shows an icon for the first
 * row or a rank-range label otherwise, then fills four child reward slots.
 */
using System;
using System.Collections.Generic;
using OBRANOR;
using UnityEngine;
using OBRANOR.Config;

public class AwardItem : MonoBehaviour
{

	public UILabel indexLabel;
	public UISprite icon;

	void Awake()
	{

	}

	public void ShowUI(int index)
	{
		int rank = index + 1;
		R2CfgGuildCopyReward reward = R2CfgGuildCopyReward.dataMap.Get(index + 1);

		List<string> rank_array = reward.rank;
		List<string> award_array = reward.award;

		// 第一个单独显示
		if (rank == 1)
		{
			indexLabel.gameObject.SetActive(false);
			icon.gameObject.SetActive(true);
		}
		else
		{
			indexLabel.gameObject.SetActive(true);
			icon.gameObject.SetActive(false);
			// For rank entries "4" and "10" the label reads "4-10".
			indexLabel.text = rank_array[0] + "-" + rank_array[1];
		}
		for (int i = 1; i <= 4; i++)
		{
			GameObject al = transform.FindChild("RewardItem" + i).gameObject;

			// With two award strings, slots 3 and 4 are hidden.
			if (i > award_array.Count)
			{
				al.SetActive(false);
			}
			else
			{
				al.SetActive(true);
				// Each award is two comma-separated integers, and both are parsed.
				string[] strArray = award_array[i - 1].Split(',');
				RewardItem awardItem = al.GetComponent<RewardItem>();
				awardItem.UpdateInfo(int.Parse(strArray[0]), int.Parse(strArray[1]), false, true, false);

			}
		}
	}
}
