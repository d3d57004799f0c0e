/*
 * Links a scene tile to its hexagon and resolves the direction between tiles.
 */
using Foundation.Helpers;
using UnityEngine;

namespace Foundation.Grids.Hexagonal
{
    public class HexagonTile : MonoBehaviour
    {
        public Hexagon Hexagon { get; set; }

        public int GetDirectionFromTile(HexagonTile otherTile)
        {
            // Subtraction order makes the offset point from the other tile toward this one.
            return HexagonalDirections.Get(
                Hexagon.Subtract(Hexagon, otherTile.Hexagon)
                    .Normalized()
                    .ToVector3Int()
            );
        }
    }
}
