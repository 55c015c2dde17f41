/// <summary>
/// One shared instance of T, made on first use. Logic classes derive from it
/// (class ShopLogic : Singleton&lt;ShopLogic&gt;) and are reached as Singleton&lt;T&gt;.Instance or T.Instance.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}
