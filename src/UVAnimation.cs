using UnityEngine;

public class UVAnimation : MonoBehaviour
{
    private float distance;
    private Vector2 v2;

    public float speed=1f;
	// Use this for initialization
	void Start () {
        distance = -375f;
	}
	
	// Update is called once per frame
	void Update () {
        distance -= Time.deltaTime * speed * BattleLogic.BattleSpeed;
        // Keeps distance at -750 or above, so the strip repeats every 750 units. Its speed also
        // scales with battle speed.
        while (distance < -750f)
        {
            distance += 750f;
        }
        transform.localPosition = new Vector3(distance, transform.localPosition.y, transform.localPosition.z);
	}
}
