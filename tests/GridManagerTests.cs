/*
 * Tests a 2-row, 3-column GridManager on the stub engine: Awake and OnDrawGizmos run through
 * SendMessage, labels are found as TextMesh components added during Awake, and drawn lines are
 * read from redirected Console output, where the stub's Debug.DrawLine writes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GridManagerTests
{
    static GridManager Grid()
    {
        GridManager grid = new GameObject("Grid").AddComponent<GridManager>();
        grid.numOfRows = 2;
        grid.numOfColumns = 3;
        grid.gridCellWidth = 2;
        grid.gridCellHeight = 1;
        grid.HX = 1; grid.HY = 0.5f; grid.VX = -0.5f; grid.VY = 0.25f;
        grid.CellNoText = new GameObject("CellNoText").AddComponent<TextMesh>();
        return grid;
    }

    static TextMesh[] Labels(GridManager grid)
    {
        // The stub's component list is static and shared, so earlier tests' labels are skipped by
        // count; this relies on components coming back in the order they were added.
        int before = UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)).Length;
        grid.gameObject.SendMessage("Awake");
        return UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)).Skip(before).Cast<TextMesh>().ToArray();
    }

    static string[] Lines(GridManager grid)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        grid.gameObject.SendMessage("OnDrawGizmos");
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void AwakeLabelsEachCell()
    {
        GridManager grid = Grid();
        TextMesh[] labels = Labels(grid);
        Assert.Equal(6, labels.Length);
        for (int i = 0; i < 6; i++)
        {
            // For i = 5 the label must read "2 X 1" and sit at map_to_screen(1, 2).
            Assert.Equal(i / 2 + " X " + i % 2, labels[i].text);
            Assert.Equal(((Vector3)grid.map_to_screen(i % 2, i / 2)).ToString(), labels[i].transform.position.ToString());
            Assert.Same(labels[0].transform.parent, labels[i].transform.parent);
        }
        Assert.Equal("Debug", labels[0].transform.parent.gameObject.name);
        grid.showLabels = false;
        // Awake runs a second time with labels off; Labels counts again first, so the six earlier
        // labels are not counted.
        Assert.Empty(Labels(grid));
    }

    [Fact]
    public void OnDrawGizmosDrawsTheGridInBlue()
    {
        GridManager grid = Grid();
        string[] lines = Lines(grid);
        Assert.Equal(7, lines.Length);
        Assert.Equal("line (1, -0.5, 0) (-1, -1.5, 0) RGB(0, 0, 1)", lines[1]);
        Assert.All(lines, line => Assert.EndsWith("RGB(0, 0, 1)", line));
        grid.showGrid = false;
        Assert.Empty(Lines(grid));
    }

    [Fact]
    public void CoordinatesConvert()
    {
        GridManager grid = Grid();
        Vector2 screen = grid.map_to_screen(1, 2);
        Vector2 tile = grid.screen_to_map(screen.x, screen.y);
        Assert.Equal((1f, 2f), (tile.x, tile.y));
        GridPoint point = grid.GetGridPosition(new Vector3(-1, -2, 0));
        // The expected y of 3 lies past both grid sizes, so GetGridPosition is not expected to
        // clamp to the grid.
        Assert.Equal((2, 3), (point.x, point.y));
    }

    [Fact]
    public void SetTileStatusMarksOneTile()
    {
        GridManager grid = Grid();
        grid.gameObject.SendMessage("Awake");
        Assert.DoesNotContain(true, grid.tileStatus.Cast<bool>());
        grid.SetTileStatus(2, 1, true);
        Assert.True(grid.tileStatus[2, 1]);
        // Exactly one true flag must remain, so SetTileStatus must change only the tile it is
        // given.
        Assert.Single(grid.tileStatus.Cast<bool>(), true);
        grid.SetTileStatus(2, 1, false);
        Assert.DoesNotContain(true, grid.tileStatus.Cast<bool>());
    }
}
