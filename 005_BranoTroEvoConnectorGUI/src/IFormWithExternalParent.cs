/*
 * Shared operations that every view interface here inherits: show, close, resize and invoking an
 * action.
 */
namespace BranoTro.Evo.ConnectorGUI
{
    public interface IFormWithExternalParent
    {
        void ShowForm();
        void CloseForm();
        void Resize(int width, int height);

        void InvokeAction(Action action);
    }
}
