using UnityEngine;

/// <summary>
/// Window with no behaviour beyond WindowBase.
/// </summary>
public class TransfChsWindow : WindowBase {

    void Awake() {
    }

    // Use this for initialization
    void Start() {

    }
}
