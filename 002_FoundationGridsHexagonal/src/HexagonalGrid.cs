/*
 * Builds all cube-coordinate hexagons within a radius of the origin; Instantiate then spawns a
 * tile for each under a parent and links tile and hexagon both ways.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Foundation.Grids.Hexagonal
{
    public class HexagonalGrid
    {
        private List<Hexagon> _hexagons = new List<Hexagon>();

        public List<Hexagon> Hexagons => _hexagons;

        public HexagonalGrid(int radius)
        {
            for (int x = -radius; x <= radius; x++)
            {
                // Clamping y keeps z = -x - y within the radius: for radius 1, x = -1, 0, 1 give y
                // ranges 0..1, -1..1, -1..0, seven hexagons.
                int y1 = Mathf.Max(-radius, -x - radius);
                int y2 = Mathf.Min(radius, -x + radius);

                for (int y = y1; y <= y2; y++)
                {
                    _hexagons.Add(new Hexagon(x, y, -x - y));
                }
            }
        }

        public static HexagonalGrid Instantiate(int radius, Transform parent, HexagonTile hexagonPrefab)
        {
            HexagonalGrid hexGrid = new HexagonalGrid(radius);

            PlaceTiles(hexGrid, hexagonPrefab, parent);

            return hexGrid;
        }

        private static void PlaceTiles(HexagonalGrid grid, HexagonTile hexagonPrefab, Transform parent)
        {
            foreach (var hexagon in grid.Hexagons)
            {
                // Tiles sit at the parent's position offset by each hexagon's world position.
                var hexagonTile = Object.Instantiate(
                    hexagonPrefab,
                    parent.position + hexagon.ToWorldPosition(),
                    Quaternion.identity,
                    parent
                );
                hexagonTile.Hexagon = hexagon;
                hexagon.HexagonTile = hexagonTile;
            }
        }
    }
}
