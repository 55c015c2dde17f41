using UnityEngine;

/// <summary>
/// Moves the actor along a parabola when enabled: OffsetX1 to the side and Height up at the top,
/// over Duration seconds, back to where it started; then it turns itself off.
/// </summary>
public class XActorParabola : MonoBehaviour
{
    public float OffsetX1 = 100f;
    public float Height = 60f;
    public float Duration = 0.5f;

    Vector3 m_start;
    float m_time;

    void OnEnable()
    {
        m_start = transform.localPosition;
        m_time = 0f;
    }

    void Update()
    {
        m_time += Time.deltaTime;
        float t = Duration > 0f ? Mathf.Clamp01(m_time / Duration) : 1f;
        // Out to OffsetX1 in the first half, back in the second; highest in the middle.
        float side = t < 0.5f ? t * 2f : (1f - t) * 2f;
        transform.localPosition = m_start + new Vector3(OffsetX1 * side, Height * 4f * t * (1f - t), 0f);
        if (t >= 1f)
        {
            transform.localPosition = m_start;
            enabled = false;
        }
    }
}
