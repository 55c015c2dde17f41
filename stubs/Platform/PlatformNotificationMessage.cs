// Stand-in for the push-notification SDK component that GameManager adds: logs that no push service runs.
using UnityEngine;

public class PlatformNotificationMessage : MonoBehaviour
{
    private void Awake()
    {
        Debug.Log("PlatformNotificationMessage: no push service here");
    }
}
