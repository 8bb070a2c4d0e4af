/*
 * Contracts for pausable and selectable objects, each with a paired reverse call.
 */
namespace Assets._Scripts.All.Abstract.Interfaces
{
    public interface IPauseble
    {
        void Pause();
        void Restore();
    }

    public interface ISelectable
    {
        void Select();
        void UnSelect();
    }
}
