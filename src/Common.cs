/*
 * Defines shared enums for four movement directions and thirteen kinds of cube or board cell.
 */
using UnityEngine;

public enum MoveDirection
{
    Right,
    Up,
    Left,
    Down
}

public enum CubeType
{
    Red,
    Green,
    Blue,
    Yellow,
    Cyan,
    Magenta,
    Orange,
    Broken,
    Nothing,
    Empty,
    Hole,
    Player,
    Portal
}
