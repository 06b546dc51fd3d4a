// The engine's part: builds the scene, calls Awake and OnDrawGizmos.
// Usage: rows columns cellWidth cellHeight [x y]...
using System;
using UnityEngine;

// Builds a GridManager from the command-line row, column and cell sizes, runs Awake and prints
// each parented label, runs OnDrawGizmos, then prints the tile for each later x y pair.
GridManager grid = new GameObject("Grid").AddComponent<GridManager>();
grid.numOfRows = int.Parse(args[0]);
grid.numOfColumns = int.Parse(args[1]);
grid.gridCellWidth = float.Parse(args[2]);
grid.gridCellHeight = float.Parse(args[3]);
grid.HX = 1; grid.HY = 0.5f; grid.VX = -0.5f; grid.VY = 0.25f;
grid.CellNoText = new GameObject("CellNoText").AddComponent<TextMesh>();

grid.gameObject.SendMessage("Awake");
foreach (TextMesh label in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
    if (label.transform.parent != null)
        Console.WriteLine($"label {label.text} at {label.transform.position}");
grid.gameObject.SendMessage("OnDrawGizmos");
// Pairs start at args[4]; an unpaired last value is ignored because i + 1 must stay in range.
for (int i = 4; i + 1 < args.Length; i += 2)
{
    GridPoint tile = GridManager.instance.GetGridPosition(new Vector3(float.Parse(args[i]), float.Parse(args[i + 1]), 0));
    Console.WriteLine($"({args[i]}, {args[i + 1]}) is on tile {tile.x}, {tile.y}");
}
