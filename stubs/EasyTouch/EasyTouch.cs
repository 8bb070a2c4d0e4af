// Stand-in for the EasyTouch asset's BaseFinger class and its GestureType and SwipeDirection enums;
// not the real EasyTouch. The game's Finger only derives from BaseFinger and declares fields of the
// two enum types, so no member is needed.
public class BaseFinger
{
}

public class EasyTouch
{
    public enum GestureType
    {
    }

    public enum SwipeDirection
    {
    }
}
