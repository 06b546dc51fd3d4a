/*
 * Builds an isometric tile grid. On Awake it allocates a tile occupancy array and, if labels are
 * on, puts a numbered text label at each tile's isometric position under a new "Debug" object.
 * map_to_screen and screen_to_map convert between tile and world coordinates, and GetGridPosition
 * wraps screen_to_map to return a GridPoint. Scene-view gizmos draw the grid lines along the HX/HY
 * and VX/VY directions. Other code reaches the manager through a static instance that is looked up
 * lazily.
 */
using UnityEngine;

public struct GridPoint
{
    public int x;
    public int y;

    public GridPoint(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public void SetGridPoints( int _x , int _y)
    {
        x = _x;
        y = _y;
    }
}

public class GridManager : MonoBehaviour
{
    // Debug only operations
    [Header("Debug Only")]
    public bool showGrid = true;     // Show the map in the editor.
    public bool showLabels = true; // Show the labels above points

    [Header("Grid Dimensions")]
    public int numOfRows;  // Number of items for the horizontal row in the grid
    public int numOfColumns;    // Number of items for the vertical column in the grid

    [Header("Each Grid Cell Dimensions")]
    public float gridCellWidth; // Width of each cell in the grid
    public float gridCellHeight; // Height of each cell in the grid

    public TextMesh CellNoText;
    /// <summary>
    /// The first index is the column and the second is the row, so x must be below numOfColumns and
    /// y below numOfRows, or SetTileStatus throws IndexOutOfRangeException.
    /// </summary>
    public bool[,] tileStatus; // Occupied tiles, indexed [x, y]

    private static GridManager gm_Instance = null;
    /// <summary>
    /// These set the direction of the horizontal (HX, HY) and vertical (VX, VY) grid lines.
    /// DebugDrawGrid scales them by the grid's height and width.
    /// </summary>
    public float HX;
    public float HY;
    public float VX;
    public float VY;
    /// <summary>
    /// These are scratch values that each conversion call overwrites. Callers use the returned
    /// vectors, not these fields.
    /// </summary>
    private float pixelPointX;
    private float pixelPointY;
    private float gridPointX;
    private float gridPointY;

    public static GridManager instance
    {
        get
        {
            // The search repeats while the cached reference is null, so with no GridManager every
            // access searches, logs and returns null.
            if (gm_Instance == null)
            {
                gm_Instance = FindObjectOfType(typeof(GridManager)) as GridManager;
                if (gm_Instance == null)
                {
                    Debug.Log("GridManager object not found. \nA single GridManager should be in the scene.");
                }
            }

            return gm_Instance;
        }
    }

    void Awake()
    {
        CreateNodeGrid();
    }

    private void CreateNodeGrid()
    {
        tileStatus = new bool[numOfColumns, numOfRows];

        if (showLabels)
        {
            GameObject DebugObject = new GameObject("Debug");

            for (int x = 0; x < numOfColumns; x++)
            {
                for (int y = 0; y < numOfRows; y++)
                {
                    GameObject CellObject = Instantiate(CellNoText.gameObject);
                    CellObject.GetComponent<TextMesh>().text = x + " X " + y;
                    // The arguments go in as (y, x). With cells 64 by 32, label x=1, y=0 calls
                    // map_to_screen(0, 1) and lands at (-32, -16, 0).
                    CellObject.transform.position = map_to_screen(y, x);
                    CellObject.transform.SetParent(DebugObject.transform);
                    SetTileStatus(x, y, false);
                }
            }
        }
    }

    public void SetTileStatus(int x, int y, bool isOccupied)
    {
        tileStatus[x, y] = isOccupied;
    }

    public GridPoint GetGridPosition(Vector3 pos)
    {
        Vector2 point = screen_to_map(pos.x, pos.y);
        
        // The truncated tile indices are shifted up by one before they are returned.
        return new GridPoint((int)point.x + 1, (int)point.y + 1);
    }

    void OnDrawGizmos()
    {
        if (showGrid)
        {
            DebugDrawGrid(transform.position, numOfRows, numOfColumns, gridCellWidth, gridCellHeight, Color.blue);
        }
    }

    public void DebugDrawGrid(Vector3 origin, int numRows, int numCols, float cellWidth, float cellHeight, Color color)
    {
        float width = (numCols * cellWidth);
        float height = (numRows * cellHeight);

        float x = 0;
        float y = 0;

        // Draw the horizontal grid lines
        for (int i = 0; i < numRows + 1; i++)
        {
            Vector3 startPos = origin - new Vector3(x, y, 0) + i * cellHeight * new Vector3(0, 1, 0);
            Vector3 endPos = startPos + height * new Vector3(HX, HY, 0);
            Debug.DrawLine(-startPos, -endPos, color);
            x += cellWidth / 2f;
            y += cellHeight / 2f;
        }

        // Draw the vertical grid lines
        x = 0f;
        y = 0f;
        for (int j = 0; j < numCols + 1; j++)
        {
            Vector3 startPos = origin - new Vector3(x, -y, 0) + j * cellWidth * new Vector3(1, 0, 0);
            Vector3 endPos = startPos + width * new Vector3(VX, VY, 0);
            Debug.DrawLine(-startPos, -endPos, color);
            x += cellWidth / 2f;
            y += cellHeight / 2f;
        }
    }

    /// <summary>
    /// Transforms isometric tile coordinates to screen or pixel coordinates.
    /// </summary>
    public Vector2 map_to_screen(int pGridPointX, int pGridPointY )
    {
        pixelPointX = ( pGridPointX - pGridPointY ) * gridCellWidth / 2;
        pixelPointY = ( pGridPointX + pGridPointY ) * gridCellHeight / 2;

        return new Vector2( pixelPointX, -pixelPointY );
    }

    /// <summary>
    /// Transforms pixel/screen coordinates to isometric tile coordinates.
    /// </summary>
    public Vector2 screen_to_map( float pPixelPointX, float pPixelPointY )
    {
        // Example: with cells 64 by 32, the point (-32, -16) gives gridPointY = -0.5 + -0.5 = -1
        // and gridPointX = -0.5 + 0.5 = 0. The method returns (0, 1).
        gridPointY = ( pPixelPointX / gridCellWidth ) + ( pPixelPointY / gridCellHeight );
        gridPointX = ( pPixelPointY / gridCellHeight ) - ( pPixelPointX / gridCellWidth);
        
        // Each value is truncated toward zero before its sign is flipped.
        return new Vector2( (int)gridPointX * -1, (int)gridPointY * -1 );
    }
}
