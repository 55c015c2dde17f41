using UnityEngine;

/// <summary>
/// Lays its children out clockwise round the border of a columns x rows rectangle, starting top
/// left (7 x 4 gives the 18 slots of the diamond pool).
/// </summary>
public class RectGrid : MonoBehaviour
{
    public int columns = 7;
    public int rows = 4;
    public float cellWidth = 100f;
    public float cellHeight = 100f;

    public void ReposChild()
    {
        int perimeter = 2 * (columns + rows) - 4;
        for (int i = 0; i < transform.childCount && i < perimeter; i++)
        {
            int x, y;
            if (i < columns) { x = i; y = 0; }
            else if (i < columns + rows - 1) { x = columns - 1; y = i - columns + 1; }
            else if (i < 2 * columns + rows - 2) { x = 2 * columns + rows - 3 - i; y = rows - 1; }
            else { x = 0; y = perimeter - i; }
            transform.GetChild(i).localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
        }
    }
}
