/*
 * Switches a checkbox between clickable and blocked: true enables its BoxCollider and hides
 * Target, while false disables the collider and shows Target.
 */
using UnityEngine;

public class CheckBoxIsEnable : MonoBehaviour
{
    public GameObject Target;
    private BoxCollider collider;

    public void IsEanble( bool isenable )
    {
        Target.SetActive( !isenable );
        if ( collider == null )
        {
            collider = GetComponent<BoxCollider>();
        }
        collider.enabled = isenable;
    }
}
