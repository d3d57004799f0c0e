using System;
using UnityEngine;

namespace Foundation.Grids.Hexagonal
{
    /// <summary>
    /// A cell of the hexagonal grid in cube coordinates, which always sum to zero.
    /// </summary>
    public class Hexagon
    {
        public Hexagon(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public int X { get; }
        public int Y { get; }
        public int Z { get; }

        public HexagonTile HexagonTile { get; set; }

        public static Hexagon Subtract(Hexagon a, Hexagon b)
        {
            return new Hexagon(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        /// <summary>
        /// Divides each coordinate by the distance from the origin, so a cell in a straight line
        /// from the origin gives its direction. Integer division; the origin stays the origin.
        /// </summary>
        public Hexagon Normalized()
        {
            int distance = Math.Max(Math.Abs(X), Math.Max(Math.Abs(Y), Math.Abs(Z)));
            if (distance == 0)
            {
                return this;
            }
            return new Hexagon(X / distance, Y / distance, Z / distance);
        }

        public Vector3Int ToVector3Int()
        {
            return new Vector3Int(X, Y, Z);
        }

        /// <summary>
        /// Pointy-top on the XZ plane, with neighbouring centres one unit apart.
        /// </summary>
        public Vector3 ToWorldPosition()
        {
            return new Vector3(X + Z / 2f, 0, Z * MathF.Sqrt(3) / 2);
        }
    }
}
