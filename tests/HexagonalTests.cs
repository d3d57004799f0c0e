/*
 * Tests a hexagonal grid addressed by axial X and Y: how many cells a radius gives, how a radius-2
 * grid is laid out as tiles under a board at (10, 0, 5), and how one tile finds its direction to
 * another.
 */
using System;
using System.Linq;
using Foundation.Grids.Hexagonal;
using UnityEngine;
using Xunit;

public class HexagonalTests : Scene
{
    private readonly Transform _board;
    private readonly HexagonalGrid _grid;

    public HexagonalTests()
    {
        GameObject assets = Make("Assets"), board = Make("Board");
        _board = board.transform;
        _board.position = new Vector3(10, 0, 5);
        HexagonTile prefab = Add<HexagonTile>(Make("Tile", assets.transform));
        board.SetActive(true);
        _grid = HexagonalGrid.Instantiate(2, _board, prefab);
    }

    /// <summary>
    /// Finds the tile at axial coordinates; Single throws if no cell, or more than one, has them.
    /// </summary>
    private HexagonTile Tile(int x, int y)
    {
        return _grid.Hexagons.Single(hexagon => hexagon.X == x && hexagon.Y == y).HexagonTile;
    }

    /// <summary>
    /// These are the six cells around the centre, in a fixed order that directions[0] below relies
    /// on.
    /// </summary>
    private HexagonTile[] Neighbours()
    {
        return new[] { Tile(1, -1), Tile(1, 0), Tile(0, 1), Tile(-1, 1), Tile(-1, 0), Tile(0, -1) };
    }

    /// <summary>
    /// Radius 2 gives 1 + 6 + 12 = 19 cells (the centre and two rings), radius 0 gives the centre
    /// alone, and radius -1 gives none.
    /// </summary>
    [Theory]
    [InlineData(2, 19)]
    [InlineData(0, 1)]
    [InlineData(-1, 0)]
    public void RadiusGivesItsCellCount(int radius, int cells)
    {
        Assert.Equal(cells, new HexagonalGrid(radius).Hexagons.Count);
    }

    [Fact]
    public void InstantiatePlacesOneTileACellWithNeighboursOneUnitApart()
    {
        Assert.Equal(19, _board.GetComponentsInChildren<HexagonTile>().Length);
        foreach (Hexagon hexagon in _grid.Hexagons)
        {
            Assert.Same(hexagon, hexagon.HexagonTile.Hexagon);
            Assert.Equal(_board.position + hexagon.ToWorldPosition(), hexagon.HexagonTile.transform.position);
        }
        foreach (HexagonTile neighbour in Neighbours())
        {
            Vector3 offset = neighbour.transform.position - Tile(0, 0).transform.position;
            // Distance is measured in the X–Z plane only, to five decimal places.
            Assert.Equal(1, MathF.Sqrt(offset.x * offset.x + offset.z * offset.z), 5);
        }
    }

    [Fact]
    public void DirectionIsSharedAlongAStraightLineOnly()
    {
        HexagonTile centre = Tile(0, 0);
        int[] directions = Neighbours().Select(centre.GetDirectionFromTile).ToArray();
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, directions.OrderBy(index => index));
        // (2, -2) lies two steps along the same line as (1, -1), so it shares that direction. (2,
        // -1) lies on none of the six lines, which gives -1.
        Assert.Equal(directions[0], centre.GetDirectionFromTile(Tile(2, -2)));
        Assert.Equal(-1, centre.GetDirectionFromTile(Tile(2, -1)));
    }
}
