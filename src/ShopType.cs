namespace Assets.Scripts.Common
{
    /// <summary>Shop ids as the shop messages send them (CommEnum.ENUM_SHOP, then the limited-time shop).</summary>
    public enum ShopType : byte
    {
        Honor = 1, Common = 2, Guild = 3, LVShop = 4, VIPShop = 5, HellShop = 6, ActivityShop = 7, StoneShop = 8, EXShop = 9,
        LimiteShop = 10,
    }
}
