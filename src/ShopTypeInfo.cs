/// <summary>Refresh state of one shop (ShopData keeps one per shop type).</summary>
public class ShopTypeInfo
{
    public int refreshTime;
    public int costType;
    public int cost;
    public int luck;
}
