// Stand-in for Rotorz Tile System's TileSystem, TileData, Brush and TileSystemUtility: a grid of rows x columns holding tile data; paints nothing.
using UnityEngine;

namespace Rotorz.Tile
{
    public class TileSystem : MonoBehaviour
    {
        public int rows, columns;
        public Vector3 tileSize = Vector3.one;
        public int ChunkWidth, ChunkHeight;

        TileData[] _tiles; // row-major, rows x columns

        TileData[] Tiles
        {
            get
            {
                if (_tiles == null || _tiles.Length != rows * columns) _tiles = new TileData[rows * columns];
                return _tiles;
            }
        }

        /// <summary>The tile at that cell, or null when the cell is empty or outside the grid.</summary>
        public TileData GetTile(int row, int column)
        {
            return row < 0 || row >= rows || column < 0 || column >= columns ? null : Tiles[row * columns + column];
        }

        /// <summary>Paints a copy of other at the cell; null erases it.</summary>
        public void SetTileFrom(int row, int column, TileData other)
        {
            if (row < 0 || row >= rows || column < 0 || column >= columns) return;
            Tiles[row * columns + column] = other == null ? null : new TileData { brush = other.brush };
        }

        internal void Resize(int newRows, int newColumns, int rowOffset, int columnOffset)
        {
            TileData[] moved = new TileData[newRows * newColumns];
            for (int row = 0; row < rows; row++)
                for (int column = 0; column < columns; column++)
                {
                    int r = row + rowOffset, c = column + columnOffset;
                    if (r >= 0 && r < newRows && c >= 0 && c < newColumns) moved[r * newColumns + c] = GetTile(row, column);
                }
            rows = newRows;
            columns = newColumns;
            _tiles = moved;
        }
    }

    public class TileData
    {
        public Brush brush;
    }

    public class Brush : Object
    {
        public string DisplayName;
    }

    public static class TileSystemUtility
    {
        /// <summary>Sets the new size and chunk size; tiles move by the row/column offset and those outside the new size are dropped.</summary>
        public static void Resize(TileSystem system, int newRows, int newColumns, int rowOffset, int columnOffset, int chunkWidth, int chunkHeight, bool maintainTilePositionsInWorld)
        {
            system.Resize(newRows, newColumns, rowOffset, columnOffset);
            system.ChunkWidth = chunkWidth;
            system.ChunkHeight = chunkHeight;
        }
    }
}
