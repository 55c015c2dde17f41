/// <summary>
/// Callback with the object that is ready, e.g. a window just opened by UIManager.
/// </summary>
public delegate void CallBack<T>(T obj);
