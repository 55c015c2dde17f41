/*
 * Builds a scrolling attribute-detail table: once the row prefab is cached, it creates 44 rows,
 * blanks every widget on each, then fills each row by its index as a section title, an attribute
 * name/value row, or a parenthesized explanation row. Attribute values are read by reflection, by
 * calling a method named GetAttrValById on the passed object with a byte attribute id. Explanation
 * rows derive their numbers from that value, the level argument and player fields on GameData.
 * After every row is sized and parented under tableObject, the table is repositioned once and the
 * scroll view reset.
 */
using System;
using System.Reflection;
using UnityEngine;

public class AddAttrDetailItem : MonoBehaviour
{
	/// <summary>
	/// Parent transform for every created row; it must be assigned before the cache callback runs.
	/// </summary>
	public UITable tableObject;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// level feeds only the rating rows (19, 21, 25, 27, 29). type must expose a public
	/// GetAttrValById taking a byte and returning an int; if the lookup fails, GetMethod returns
	/// null and the call throws. If the return type differs, the unboxing cast throws. All work
	/// happens inside the cache callback, so rows may not exist yet when this method returns.
	/// </summary>
	public void TableAddItems(int level, object data, Type type)
	{
		// Rows are built only after the prefab is cached; each GetInstance call inside the
		// callback supplies a new row object.
		Singleton<AssetCacheMgr>.Instance.CacheAsset("Prefabs/AttrDetailItem.prefab", delegate
		{
			// 44 matches switch cases 0 to 43; an index with no case would stay a fully blank row
			// that still takes layout space.
			for (int i = 0; i < 44; i++)
			{
				GameObject row = Singleton<AssetCacheMgr>.Instance.GetInstance<GameObject>("Prefabs/AttrDetailItem.prefab");
				// Every part is hidden and emptied first, so each case only switches on the parts
				// it uses.
				row.GetComponent<AttrDetailItem>().setTitleBg(false);
				row.GetComponent<AttrDetailItem>().setTitleLabel(false, string.Empty);
				row.GetComponent<AttrDetailItem>().setImg(false, string.Empty);
				row.GetComponent<AttrDetailItem>().setText1Label(false, string.Empty);
				row.GetComponent<AttrDetailItem>().setValue1Label(false, string.Empty);
				row.GetComponent<AttrDetailItem>().setText2Label(false, string.Empty);
				switch (i)
				{
				// Index 0 and index 9 are the two section header rows; they use only the title
				// background and title label.
				case 0:
					row.GetComponent<AttrDetailItem>().setTitleBg(true);
					row.GetComponent<AttrDetailItem>().setTitleLabel(true, LanguageRead.TextById("Basic_221"));
					break;
				// Name rows set the icon, Text1 and Value1. The explanation row after them reads
				// the same attribute id again and fills only Text2.
				case 1:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing2");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_1"));
					// Invoke returns object; the cast unboxes it, so the method must return
					// exactly int rather than another numeric type.
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)1
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 2:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)1
					});
					string attackNote = LanguageRead.TextById("Basic_223");
					// Basic_223 takes two arguments, the value and its double; a value of 15 gives
					// 15 and 30.
					attackNote = string.Format(attackNote, attrVal, attrVal * 2);
					string bonusNote = LanguageRead.TextById("Basic_224");
					bonusNote = string.Format(bonusNote, attrVal);
					string desc = string.Empty;
					// Both notes are shown when iCareer is 1 and iRoleID is above 10, or when
					// iRoleID is exactly 1; otherwise only the bonus note is shown. With career 1,
					// role 12 shows both, and role 5 shows the bonus only.
					desc = ((Singleton<GameData>.Instance.playerData.iCareer != 1 || Singleton<GameData>.Instance.iRoleID <= 10) && Singleton<GameData>.Instance.iRoleID != 1 ? ("(" + bonusNote + ")") : ("(" + attackNote + ", " + bonusNote + ")"));
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 3:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing2");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_2"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)2
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 4:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)2
					});
					string attackNote = LanguageRead.TextById("Basic_223");
					attackNote = string.Format(attackNote, attrVal, attrVal * 2);
					string bonusNote = LanguageRead.TextById("Basic_225");
					bonusNote = string.Format(bonusNote, attrVal);
					string desc = string.Empty;
					// Same rule as row 2, keyed on career 2 and role id 2.
					desc = ((Singleton<GameData>.Instance.playerData.iCareer != 2 || Singleton<GameData>.Instance.iRoleID <= 10) && Singleton<GameData>.Instance.iRoleID != 2 ? ("(" + bonusNote + ")") : ("(" + attackNote + ", " + bonusNote + ")"));
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 5:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing2");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_3"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)3
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 6:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)3
					});
					string attackNote = LanguageRead.TextById("Basic_223");
					attackNote = string.Format(attackNote, attrVal, attrVal * 2);
					string bonusNote = LanguageRead.TextById("Basic_226");
					bonusNote = string.Format(bonusNote, attrVal);
					string desc = string.Empty;
					// Same rule as row 2, keyed on career 3 and role id 3.
					desc = ((Singleton<GameData>.Instance.playerData.iCareer != 3 || Singleton<GameData>.Instance.iRoleID <= 10) && Singleton<GameData>.Instance.iRoleID != 3 ? ("(" + bonusNote + ")") : ("(" + attackNote + ", " + bonusNote + ")"));
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 7:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing2");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_4"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)4
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 8:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)4
					});
					string hpNote = LanguageRead.TextById("Basic_227");
					// This note shows ten times the value; a value of 20 formats as 200.
					hpNote = string.Format(hpNote, attrVal * 10);
					string bonusNote = LanguageRead.TextById("Basic_228");
					bonusNote = string.Format(bonusNote, attrVal);
					string desc = "(" + hpNote + ", " + bonusNote + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 9:
					row.GetComponent<AttrDetailItem>().setTitleBg(true);
					row.GetComponent<AttrDetailItem>().setTitleLabel(true, LanguageRead.TextById("Basic_222"));
					break;
				case 10:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_12"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)12
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 11:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_13"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)13
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 12:
				{
					// This row reads id 13, the same id as row 11; row 10 (id 12) has no
					// explanation row.
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)13
					});
					string text = LanguageRead.TextById("Basic_229");
					text = string.Format(text, attrVal);
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 13:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_15"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)15
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 14:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_16"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)16
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 15:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)16
					});
					string text = LanguageRead.TextById("Basic_230");
					text = string.Format(text, attrVal);
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 16:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_17"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)17
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 17:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_18"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)18
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 18:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_19"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1] { (byte)19 });
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 19:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)19
					});
					// ratio = v / (v + 100 × 1.04^(level−1)). At level 1 with v = 100, the result
					// is 100/200 = 0.5, shown as 50. At level 11 the factor is about 1.4802,
					// giving 100/248.02 ≈ 0.403, shown as 40. A value of 0 gives 0.
					float ratio = (float)attrVal / ((float)attrVal + 100f * (float)Math.Pow(1.04, level - 1));
					string text = LanguageRead.TextById("Basic_231");
					// The text receives the level and a whole percent; an exact .5 rounds away
					// from zero, so 12.5 becomes 13.
					text = string.Format(text, level, (int)Math.Round(ratio * 100f, MidpointRounding.AwayFromZero));
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 20:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_20"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)20
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 21:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)20
					});
					// Same curve as row 19 with base 100, applied to attribute id 20.
					float ratio = (float)attrVal / ((float)attrVal + 100f * (float)Math.Pow(1.04, level - 1));
					string text = LanguageRead.TextById("Basic_232");
					text = string.Format(text, level, (int)Math.Round(ratio * 100f, MidpointRounding.AwayFromZero));
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 22:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_21"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)21
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 23:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_22"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)22
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 24:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_23"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)23
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 25:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)23
					});
					// Base 200 instead of 100: v = 200 at level 1 gives 200/400, shown as 50.
					float ratio = (float)attrVal / ((float)attrVal + 200f * (float)Math.Pow(1.04, level - 1));
					string text = LanguageRead.TextById("Basic_233");
					text = string.Format(text, level, (int)Math.Round(ratio * 100f, MidpointRounding.AwayFromZero));
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 26:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_24"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)24
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 27:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)24
					});
					// Base 300: v = 300 at level 1 gives 50; the same v at level 11 gives 300/(300
					// + 444.06) ≈ 0.403, shown as 40.
					float ratio = (float)attrVal / ((float)attrVal + 300f * (float)Math.Pow(1.04, level - 1));
					string text = LanguageRead.TextById("Basic_234");
					text = string.Format(text, level, (int)Math.Round(ratio * 100f, MidpointRounding.AwayFromZero));
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 28:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_25"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)25
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 29:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)25
					});
					// Base 1140: v = 1140 at level 1 gives 50; a smaller v gives proportionally
					// less.
					float ratio = (float)attrVal / ((float)attrVal + 1140f * (float)Math.Pow(1.04, level - 1));
					string text = LanguageRead.TextById("Basic_235");
					text = string.Format(text, level, (int)Math.Round(ratio * 100f, MidpointRounding.AwayFromZero));
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 30:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_26"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)26
					});
					// Ids 26, 41, 42, 46 and 47 show the raw stored integer with a percent sign
					// appended; no scaling is applied.
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString() + "%");
					break;
				}
				case 31:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)26
					});
					string text = LanguageRead.TextById("Basic_236");
					// The explanation passes the raw value unchanged into Basic_236.
					text = string.Format(text, attrVal);
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 32:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_41"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)41
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString() + "%");
					break;
				}
				case 33:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)41
					});
					string text = LanguageRead.TextById("Basic_237");
					text = string.Format(text, attrVal);
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 34:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_42"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)42
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString() + "%");
					break;
				}
				case 35:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)42
					});
					string text = LanguageRead.TextById("Basic_238");
					text = string.Format(text, attrVal);
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 36:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_43"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)43
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 37:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)43
					});
					// Integer arithmetic that ignores level: v = 50 gives 5000/150 = 33, truncated
					// from 33.3. v = 0 gives 0, and non-negative values stay below 100.
					int percent = attrVal * 100 / (attrVal + 100);
					string text = LanguageRead.TextById("Basic_239");
					text = string.Format(text, percent);
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 38:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_44"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)44
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 39:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)44
					});
					// Same truncating formula as row 37, applied to id 44.
					int percent = attrVal * 100 / (attrVal + 100);
					string text = LanguageRead.TextById("Basic_240");
					text = string.Format(text, percent);
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 40:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_45"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)45
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString());
					break;
				}
				case 41:
				{
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)45
					});
					// Same truncating formula as row 37, applied to id 45.
					int percent = attrVal * 100 / (attrVal + 100);
					string text = LanguageRead.TextById("Basic_241");
					text = string.Format(text, percent);
					string desc = "(" + text + ")";
					row.GetComponent<AttrDetailItem>().setText2Label(true, desc);
					break;
				}
				case 42:
				{
					// Ids 46 and 47 (rows 42 and 43) end the table with no explanation row after
					// them.
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_46"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)46
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString() + "%");
					break;
				}
				case 43:
				{
					row.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					row.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_47"));
					int attrVal = (int)type.GetMethod("GetAttrValById").Invoke(data, new object[1]
					{
						(byte)47
					});
					row.GetComponent<AttrDetailItem>().setValue1Label(true, attrVal.ToString() + "%");
					break;
				}
				}
				// Height is taken from the Text2Label child after the case has set its text, so
				// longer explanations make taller rows; the prefab must have a child with exactly
				// that name.
				int labelHeight = (int)row.transform.FindChild("Text2Label").GetComponent<UILabel>().localSize.y;
				// 16 adds fixed padding; a label 24 high makes a 40-high row.
				row.GetComponent<UIWidget>().height = labelHeight + 16;
				// Assigning transform.parent keeps world scale, so localScale is forced back to 1
				// to undo the parent's scaling.
				row.transform.parent = tableObject.transform;
				row.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			// Layout runs once after all 44 rows exist. The UITable is found among this object's
			// children, and ResetPosition needs a UIScrollView on this same object.
			GetComponentInChildren<UITable>().Reposition();
			GetComponent<UIScrollView>().ResetPosition();
		});
	}
}
