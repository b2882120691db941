/*
 * Save form of the walkable data for one path size: polygon areas, a flat list of buffer squares
 * and a nested adjacency list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

public class PathSizeSaveData
{
    public List<IntConvexPolygon2SaveState> walkableAreas = new List<IntConvexPolygon2SaveState>();

    public int size;

    /// <summary>
    /// Squares are stored as flat x, y pairs, and each Add appends two values so the count stays
    /// even, which GetBufferSquares relies on when it reads index i + 1.
    /// </summary>
    public List<int> bufferSquares = new List<int>();

    [JsonProperty]
    public List<List<List<IntVector2>>> adjacencies;

    public void AddBufferSquare(IntVector2 square)
    {
        this.bufferSquares.Add(square.x);
        this.bufferSquares.Add(square.y);
    }

    public void AddBufferSquare(int x, int y)
    {
        this.bufferSquares.Add(x);
        this.bufferSquares.Add(y);
    }

    public IEnumerable<IntVector2> GetBufferSquares()
    {
        for (int i = 0; i < this.bufferSquares.Count; i += 2)
            yield return new IntVector2(this.bufferSquares[i], this.bufferSquares[i + 1]);
    }

    public void setAdjacencies(List<List<List<IntVector2>>> adjacencies)
    {
        this.adjacencies = adjacencies;
    }
}
