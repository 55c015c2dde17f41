/*
 * Letterboxes the attached camera so that screens wider than the design aspect render in a centred
 * strip of that aspect. Awake always applies it, and the adjustor setting adds passes on enable,
 * on start or every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class UICameraAdjustor : MonoBehaviour
{
    public AdjustorUpdate adjustor;

    public float standard_width = 755f;
    public float standard_height = 1334f;

    private float device_width;
    private float device_height;
    private Camera camera;
	// Use this for initialization
	void Awake () {
        device_width = Screen.width;
        device_height = Screen.height;
        camera = transform.GetComponent<Camera>();
        SetCameraSize();
    }

    void Start()
    {
        if (adjustor == AdjustorUpdate.OnStart)
        {
            SetCameraSize();
        }
    }
	
	// Update is called once per frame
    [ExecuteInEditMode]
	void Update () {
        if (adjustor == AdjustorUpdate.OnUpdate)
        {
            SetCameraSize();
        }
	}

   
    void OnEnable()
    {
        if (adjustor == AdjustorUpdate.OnEnable)
        {
            SetCameraSize();
        }
    }

    void SetCameraSize()
    {
        //计算目标分辨率下的宽高比  例如(1280/720)
        float target_aspect = standard_width / standard_height;
        //当前设备的尺寸     和      设计尺寸的比较
        float modifiedPera = (target_aspect * Screen.height / Screen.width);
        // Screens of the design aspect or narrower leave the current rect unchanged.
        if (modifiedPera < 1)
        {
            camera.rect = new Rect(0.5f - modifiedPera / 2f, 0, modifiedPera, 1);
        }
    }
    public enum AdjustorUpdate
    {
        OnEnable,
        OnUpdate,
        OnStart
    }
}
