namespace Lansano.Library.Component.Utils
{
    /// <summary>
    /// An observable object: observers attach to it and are told when its state changes.
    /// </summary>
    public interface ISubject
    {
        /// <summary>The observable object state.</summary>
        string State { get; }

        void Attach(IObserver observer);

        void Detach(IObserver observer);

        void Notify(string state);
    }

    /// <summary>
    /// An observer of an ISubject: the subject sets itself here, then calls Update.
    /// </summary>
    public interface IObserver
    {
        ISubject Subject { set; }

        void Update();
    }
}
