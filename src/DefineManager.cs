/// <summary>
/// Singleton holding the current DefineType, which starts as DefineType.RAC.
/// </summary>
public class DefineManager : Singleton<DefineManager>
{
	public DefineType	curDefineType;
    public DefineManager()
	{
		curDefineType	= DefineType.RAC;
	}
}
