// Stand-in for UniRx (not served by NuGet): only the operators the game calls, on System.IObservable.
using System;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        /// <summary>A cold observable: subscribe runs it for each observer.</summary>
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) => new AnonymousObservable<T>(subscribe);

        /// <summary>Delivers every notification on the engine's main thread, in a later frame.</summary>
        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source) => Create<T>(observer =>
        {
            var disposed = false;
            var subscription = source.Subscribe(new AnonymousObserver<T>(
                value => EngineHost.Post(() => { if (!disposed) observer.OnNext(value); }),
                error => EngineHost.Post(() => { if (!disposed) observer.OnError(error); }),
                () => EngineHost.Post(() => { if (!disposed) observer.OnCompleted(); })));
            return Disposable.Create(() =>
            {
                disposed = true;
                subscription.Dispose();
            });
        });

        public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector) => Create<TResult>(observer =>
            source.Subscribe(new AnonymousObserver<T>(value =>
            {
                TResult result;
                try
                {
                    result = selector(value);
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return;
                }
                observer.OnNext(result);
            }, observer.OnError, observer.OnCompleted)));

        /// <summary>Each error of type TException goes to onError, then the source is subscribed again after the delay
        /// until retryCount is spent; an exception thrown by onError ends it with that exception.</summary>
        public static IObservable<T> OnErrorRetry<T, TException>(this IObservable<T> source, Action<TException> onError, int retryCount, TimeSpan delay)
            where TException : Exception => Create<T>(observer =>
        {
            var disposed = false;
            var subscription = Disposable.Create(() => { });
            var attempts = 0;
            void Run()
            {
                if (disposed) return;
                subscription = source.Subscribe(new AnonymousObserver<T>(observer.OnNext, error =>
                {
                    if (error is not TException typed)
                    {
                        observer.OnError(error);
                        return;
                    }
                    try
                    {
                        onError(typed);
                    }
                    catch (Exception thrown)
                    {
                        observer.OnError(thrown);
                        return;
                    }
                    if (attempts++ < retryCount) EngineHost.Post(Run, (float)delay.TotalSeconds);
                    else observer.OnError(error);
                }, observer.OnCompleted));
            }
            Run();
            return Disposable.Create(() =>
            {
                disposed = true;
                subscription.Dispose();
            });
        });

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError) =>
            source.Subscribe(new AnonymousObserver<T>(onNext, onError, () => { }));

        /// <summary>Subscribes with no handlers: an error is thrown.</summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source) =>
            source.Subscribe(new AnonymousObserver<T>(_ => { }, e => throw e, () => { }));

        private class AnonymousObservable<T> : IObservable<T>
        {
            private readonly Func<IObserver<T>, IDisposable> _subscribe;

            public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
            {
                _subscribe = subscribe;
            }

            public IDisposable Subscribe(IObserver<T> observer) => _subscribe(observer);
        }

        /// <summary>
        /// Unlike UniRx, whose Create stops passing notifications once an error or completion is
        /// sent, this stub's observer forwards every call, so a source must stop itself after
        /// OnError or OnCompleted.
        /// </summary>
        private class AnonymousObserver<T> : IObserver<T>
        {
            private readonly Action<T> _onNext;
            private readonly Action<Exception> _onError;
            private readonly Action _onCompleted;

            public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
            {
                _onNext = onNext;
                _onError = onError;
                _onCompleted = onCompleted;
            }

            public void OnNext(T value) => _onNext(value);
            public void OnError(Exception error) => _onError(error);
            public void OnCompleted() => _onCompleted();
        }
    }

    public static class Disposable
    {
        public static IDisposable Create(Action dispose) => new AnonymousDisposable(dispose);

        private class AnonymousDisposable : IDisposable
        {
            private Action _dispose;

            public AnonymousDisposable(Action dispose)
            {
                _dispose = dispose;
            }

            public void Dispose()
            {
                _dispose?.Invoke();
                _dispose = null;
            }
        }
    }
}
