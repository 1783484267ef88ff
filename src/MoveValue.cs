/// <summary>
/// Fixed grid step: x and y are the cell offsets and angle a per-direction value, set only by the
/// constructor, as filled into LevelGrid.Movements.
/// </summary>
public class MoveValue
{
    private int _x;
    private int _y;
    private int _angle;

    public MoveValue(int x, int y, int angle)
    {
        this.x = x;
        this.y = y;
        this.angle = angle;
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

    public int angle
    {
        get { return _angle; }
        private set { _angle = value; }
    }
}
