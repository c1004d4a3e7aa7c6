// Stand-in for UniRx, which is not served: the members the scripts call, forwarded to System.Reactive.
using System;
using System.Reactive.Concurrency;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<T> FromEvent<T>(Action<Action<T>> addHandler, Action<Action<T>> removeHandler)
        {
            // As in UniRx, handlers are added and removed at once, on the caller's thread.
            return System.Reactive.Linq.Observable.FromEvent(addHandler, removeHandler, Scheduler.Immediate);
        }

        public static IObservable<T> Take<T>(this IObservable<T> source, int count)
        {
            return System.Reactive.Linq.Observable.Take(source, count);
        }

        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return System.Reactive.Linq.Observable.Create(subscribe);
        }
    }

    public static class Disposable
    {
        public static readonly IDisposable Empty = System.Reactive.Disposables.Disposable.Empty;
    }
}
