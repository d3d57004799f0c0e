using System;
using UnityEngine;

namespace Foundation.Helpers
{
    public static class HexagonalDirections
    {
        private static readonly Vector3Int[] Directions =
        {
            new Vector3Int(1, -1, 0),
            new Vector3Int(1, 0, -1),
            new Vector3Int(0, 1, -1),
            new Vector3Int(-1, 1, 0),
            new Vector3Int(-1, 0, 1),
            new Vector3Int(0, -1, 1)
        };

        /// <summary>
        /// The index 0 to 5 of the direction, or -1 when it is none of the six.
        /// </summary>
        public static int Get(Vector3Int direction)
        {
            return Array.IndexOf(Directions, direction);
        }
    }
}
