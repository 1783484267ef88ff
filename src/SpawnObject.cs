/*
 * Describes one spawn point for LevelGrid's timed spawns: a fixed cell plus a cube type, which for
 * random entries is chosen again on every read of type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class SpawnObject
{
    private int _x;
    private int _y;
    private CubeType _type;
    private bool _random = true;

    public SpawnObject(int x, int y, CubeType type = CubeType.Blue, bool random = true)
    {
        _x = x;
        _y = y;
        _type = type;
        _random = random;
    }

    public int x
    {
        get { return _x; }
        private set { _x = value; }
    }

    public int y
    {
        get { return _y; }
        private set { _y = value; }
    }

    public CubeType type
    {
        get
        {
            // Each read picks the type of a random BoardPiece whose type is below Broken in enum
            // order; with no such piece the previous type, Blue by default, is kept.
            if (_random)
            {
                var pieces = new List<GameObject>();
                pieces.AddRange(
                    GameObject.FindGameObjectsWithTag("BoardPiece")
                        .Where(g => g.GetComponent<Cube>().Type < CubeType.Broken)
                        .ToList()
                    );
                if (pieces.Count > 0)
                {
                    _type = pieces[Random.Range(0, pieces.Count)].GetComponent<Cube>().Type;
                }
            }
            return _type;
        }
        private set { _type = value; }
    }
}
