/// <summary>
/// Subclass of MercenaryItem that adds no members of its own.
/// </summary>
public class ExploreMercItem : MercenaryItem
{
}
