/*
 * Inspector toolbar modes: standard, or editing vertices, bounds or colour.
 */
namespace Telbevex.SpriteDeformerTools
{
    public enum MainToolBarInspector
    {
        STANDART,
        EDIT_VERTICS,
        EDIT_BOUNDS,
        EDIT_COLOR
    }
}
