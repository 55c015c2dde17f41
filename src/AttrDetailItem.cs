/*
 * Wraps one attribute detail row: a title backing, title, icon, two text labels and a value label,
 * each held as a scene object. Callers toggle each part with a bool and pass its content; most
 * setters activate or hide the object first and look up the NGUI UILabel or UISprite only when it
 * is shown, so a hidden part keeps its old content.
 */
using UnityEngine;

public class AttrDetailItem : MonoBehaviour {
	// 底板
	public GameObject m_oTitleBg;
	// 标题
	public GameObject m_oTitleLabel;
	// 图标
	public GameObject m_oImg;
	// 文字1
	public GameObject m_oText1Label;
	// 数字1
	public GameObject m_oValue1Label;
	// 文字2
	public GameObject m_oText2Label;
	
	void Awake () {
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
	// 设置标题底板显示
	public void setTitleBg(bool showSign) {
        m_oTitleBg.SetActive(showSign);
    }
	// 设置标题
	public void setTitleLabel(bool showSign, string text) {
		m_oTitleLabel.SetActive(showSign);
		if (showSign) {
			UILabel titleLabel = m_oTitleLabel.GetComponent<UILabel>();
			titleLabel.text = text;
		}
    }
	// 设置图标
	public void setImg(bool showSign, string spriteName) {
		m_oImg.SetActive(showSign);
		if (showSign) {
			UISprite img = m_oImg.GetComponent<UISprite>();
			img.spriteName = spriteName;
		}
    }
	// 设置左边的文本
	public void setText1Label(bool showSign, string text) {
		m_oText1Label.SetActive(showSign);
		if (showSign) {
			UILabel text1Label = m_oText1Label.GetComponent<UILabel>();
			text1Label.text = text;
		}
    }
	// 设置左边的数值
	public void setValue1Label(bool showSign, string text) {
		// Unlike the other setters, the value text is written whether or not the label is shown,
		// so this object needs a UILabel even when it is hidden.
		m_oValue1Label.SetActive(showSign);
		UILabel value1Label = m_oValue1Label.GetComponent<UILabel>();
		value1Label.text = text;
    }
	// 设置右边的文本
	public void setText2Label(bool showSign, string text) {
		m_oText2Label.SetActive(showSign);
		if (showSign) {
			UILabel text2Label = m_oText2Label.GetComponent<UILabel>();
			text2Label.text = text;
		}
    }
}
