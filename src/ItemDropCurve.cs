/*
 * Animates a dropped item: it spins about Y at 1080 degrees per second, rises 100 units over 0.3
 * s, then flies to DestPosition over 0.6 s and destroys itself.
 */
using UnityEngine;

public class ItemDropCurve : MonoBehaviour {
    float m_timer = 0;
    float m_time;
    float m_upTime = 0.3f;
    float m_flyTime = 0.6f;
    float m_upDistance = 100.0f;
    public Vector3 DestPosition;
    Vector3 OrigPosition;
    Vector3 HighPosition;

    // Use this for initialization
    void Start () {
        OrigPosition = transform.localPosition;
        HighPosition = new Vector3(OrigPosition.x, OrigPosition.y+m_upDistance, OrigPosition.z);
    }

    // Update is called once per frame
    void Update () {
        m_timer += Time.deltaTime;
        transform.localEulerAngles = new Vector3(0, m_timer * 1080, 0);
        if (m_timer < m_upTime)
        {
            // Quadratic ease-in. At 0.15 s, 0.15²/0.3² = 0.25, so the item is 25 units up.
            m_time = m_timer * m_timer/ m_upTime/ m_upTime;
            transform.localPosition = Vector3.Lerp(OrigPosition, HighPosition, m_time);
        }
        else if (m_timer < m_upTime + m_flyTime)
        {
            // DestPosition is treated as a local position. At 0.6 s, (0.6 - 0.3)/0.6 = 0.5, which
            // squares to 0.25 of the way.
            m_time = (m_timer - m_upTime) / m_flyTime;
            m_time = m_time * m_time;
            transform.localPosition = Vector3.Lerp(HighPosition, DestPosition, m_time);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
