/// <summary>What a floating tip shows: a text, a currency gain, or an item flying to the bag.</summary>
public enum TipsType
{
    Text,
    Currency,
    ItemToPack,
}
