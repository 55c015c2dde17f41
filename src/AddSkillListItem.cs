/*
 * Places a grid near the top of this object's UIPanel and, once AssetCacheMgr has loaded the
 * SkillItem prefab, fills the grid with six copies of it.
 */
using Assets.Scripts.R2Core;
using UnityEngine;


public class AddSkillListItem : MonoBehaviour
{
    public UIGrid gridObject;

    void Awake()
    {
        UIPanel panel = GetComponent<UIPanel>();
        float panelHeight = panel.GetViewSize().y;
        // The grid sits at 38% of the panel's visible height; for example, a 500-unit view gives y
        // = 190.
        gridObject.transform.localPosition = new Vector3(0, panelHeight * 0.38f, 0);
        TabAddItems();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void TabAddItems()
    {
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>( "Prefabs/SkillItem.prefab", ( thePrefabObject ) =>
        {
            // The load may finish after this component is destroyed. Unity's overloaded == then
            // reports null, and the callback stops instead of touching a dead grid.
            if ( this == null || gameObject == null )
            {
                return;
            }

            int cnt = 6;

            for ( int i = 0; i < cnt; ++i )
            {
                GameObject go = GameObject.Instantiate( thePrefabObject ) as GameObject;
                go.transform.parent = gridObject.transform;
                // Assigning parent keeps world scale, so the local scale is reset to 1.
                go.transform.localScale = new Vector3( 1, 1, 1 );
            }
            gridObject.Reposition();


        } );


    }
}
