public class SearchResultAnimation : UnityEngine.MonoBehaviour {}
public class RushPanel : UnityEngine.MonoBehaviour {}
public class PreviewPanel : UnityEngine.MonoBehaviour {}
public class PlotDialogItem : UnityEngine.MonoBehaviour {}
