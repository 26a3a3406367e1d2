/*
 * A named state's contract: enter, update, exit, overlap and resume hooks.
 */
namespace Assets.Core
{
    public interface IState
    {
        string Name();
        bool IsState(string name);
        void OnEnter();
        void Update();
        void OnExit();
        void OnOverlap();
        void OnResume();
    }
}
