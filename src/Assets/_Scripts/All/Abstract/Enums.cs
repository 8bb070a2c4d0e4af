/*
 * Shared enums. StateSoundLoad is stored as a byte rather than an int.
 */
namespace Assets._Scripts.All.Abstract
{
    public enum Effect
    {
        Standart,
        Sortie
    }

    public enum StateSoundLoad : byte
    {
        Resources,
        AssetBundle
    }
}
