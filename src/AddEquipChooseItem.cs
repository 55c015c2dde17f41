/*
 * Builds two NGUI grids of equipment choice items from key lists read from GameData once in Awake:
 * one for worn equipment and one for bag equipment sorted by score. Awake fills both grids through
 * TabAddItems, which also shows each tip label when its list is empty. Grid filling runs in the
 * asset loader's callback, so items appear once the prefab arrives. Tab1 and Tab2 switch the
 * visible tip and re-lay out their grid, but each ignores its first call.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddEquipChooseItem : MonoBehaviour {

	List<int> equipBagKeyList;
	public GameObject tips1Label;
	public GameObject tips2Label;
	public UIGrid tab1Object;
	public UIGrid tab2Object;

	List<int> equipOnBodygKeyList;
	bool tab1First=true;
	bool tab2First=true;
	
	void Awake(){
		tab1First = true;
		tab2First = true;
		equipBagKeyList = Singleton<GameData>.Instance.equipScoreSortKeyList;
		equipOnBodygKeyList = Singleton<GameData>.Instance.equipWareKeyList;
		TabAddItems();
	}
	
	void Start(){}
	
	void Update () {
	}


	/// <summary>
	/// Both grids are filled whatever their counts; only the tip labels depend on emptiness.
	/// </summary>
	void TabAddItems(){
		if(equipOnBodygKeyList.Count==0)
		{
			tips1Label.SetActive(true);
		}
		else
		{
			tips1Label.SetActive(false);
		}
		
		if(equipBagKeyList.Count==0)
		{
			tips2Label.SetActive(true);
		}
		else
		{
			tips2Label.SetActive(false);
		}
		
		TabAddItems1();
		
		TabAddItems2();
	}
	
	/// <summary>
	/// Existing children are reused first and take ids in child order, and only the shortfall is
	/// cloned. With 3 children and 5 worn ids, the children get ids 0–2 and two clones get ids 3
	/// and 4.
	/// </summary>
	public void TabAddItems1(){
		Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/EquipChooseItem.prefab",(GameObject thePrefabObject)=>{
			int max = equipOnBodygKeyList.Count;
			UIGrid grid = tab1Object;
			for(int i = 0;i<grid.transform.childCount;i++){
				GameObject obj = grid.transform.GetChild(i).gameObject;
				EquipChooseItem e = obj.GetComponent<EquipChooseItem>();
				e.iEquipId = equipOnBodygKeyList[i];  
				e.type = EquipChooseItemType.EquipChooseItemType_equipChoose;
				e.ShowUI();
			}
			
			for(int i=grid.transform.childCount;i<max;++i) {
				GameObject cloneIcon = Instantiate(thePrefabObject) as GameObject;
				cloneIcon.transform.parent = grid.transform;
				// Setting the parent keeps the world transform, so the local scale is reset to 1
				// under the grid.
				cloneIcon.transform.localScale = new Vector3(1,1,1);
				EquipChooseItem e = cloneIcon.GetComponent<EquipChooseItem>();
				e.iEquipId = equipOnBodygKeyList[i];  
				e.type = EquipChooseItemType.EquipChooseItemType_equipChoose;
				e.ShowUI();
			}
			
			// Lays out the new children, then moves the scroll view on this object back to its
			// start.
			grid.GetComponent<UIGrid>().Reposition();
			UIScrollView scroll = this.GetComponent<UIScrollView>();
			scroll.ResetPosition();	
		});
	}
	
	/// <summary>
	/// The first call only clears the flag, since Awake has already set the labels. Later calls
	/// show the worn tip only when that list is empty and always hide the bag tip.
	/// </summary>
	public void Tab1(){
		if(tab1First)
		{
			tab1First = false;
			return;
		}
		if(equipOnBodygKeyList.Count==0)
		{
			tips1Label.SetActive(true);
		}
		else
		{
			tips1Label.SetActive(false);
		}
		
		tips2Label.SetActive(false);
	
		tab1Object.GetComponent<UIGrid>().Reposition();
		UIScrollView scroll = this.GetComponent<UIScrollView>();
		scroll.ResetPosition();
	}
	
	
	
	
	
	
	
	public void TabAddItems2(){
		Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/EquipChooseItem.prefab",(GameObject thePrefabObject)=>{
			int max = equipBagKeyList.Count;
			UIGrid grid = tab2Object;
			for(int i = 0;i<grid.transform.childCount;i++){
				GameObject obj = grid.transform.GetChild(i).gameObject;
				EquipChooseItem e = obj.GetComponent<EquipChooseItem>();
				e.iEquipId = equipBagKeyList[i];  
				e.type = EquipChooseItemType.EquipChooseItemType_equipChoose;
				e.ShowUI();
			}
			
			for(int i=grid.transform.childCount;i<max;++i) {
				GameObject cloneIcon = Instantiate(thePrefabObject) as GameObject;
				cloneIcon.transform.parent = grid.transform;
				cloneIcon.transform.localScale = new Vector3(1,1,1);
				EquipChooseItem e = cloneIcon.GetComponent<EquipChooseItem>();
				e.iEquipId = equipBagKeyList[i];  
				e.type = EquipChooseItemType.EquipChooseItemType_equipChoose;
				e.ShowUI();
			}
			
			grid.GetComponent<UIGrid>().Reposition();
			
			UIScrollView scroll = this.GetComponent<UIScrollView>();
			scroll.ResetPosition();	
		});
		
	}
	
	
	/// <summary>
	/// Works like Tab1 for the bag list, with the same first-call skip.
	/// </summary>
	public void Tab2(){
		if(tab2First)
		{
			tab2First = false;
			return;
		}
		if(equipBagKeyList.Count==0)
		{
			tips2Label.SetActive(true);
		}
		else
		{
			tips2Label.SetActive(false);
		}
		
		tips1Label.SetActive(false);
		
		tab2Object.GetComponent<UIGrid>().Reposition();
		
		UIScrollView scroll = this.GetComponent<UIScrollView>();
		scroll.ResetPosition();	
	}
}
