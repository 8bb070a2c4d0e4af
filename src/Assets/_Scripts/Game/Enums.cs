/*
 * Game-side enums, each numbered from zero in declaration order.
 */
namespace Assets._Scripts.Game
{
    public enum HoaxType
    {
        Infinity,
        Noninfinity,
        Nan
    }

    public enum Logic
    {
        Player,
        Computer
    }

    public enum PlayerState
    {
        Active,
        NonActive
    }
}
