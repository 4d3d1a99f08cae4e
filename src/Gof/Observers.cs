/*
 * Observer callbacks: IObserver receives the changed ASubject, IWoeObserver gets no argument.
 */
namespace Gof
{
    public interface IObserver
    {
        void OnDataChanged(ASubject dt);
    }

    public interface IWoeObserver
    {
        void OnDataChanged();
    }
}
