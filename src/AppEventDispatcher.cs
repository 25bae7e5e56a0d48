/*
 * Keeps one delegate per AppEventType and routes events to it. All listeners for a type are
 * chained into one multicast delegate. Dispatch invokes that chain only when its delegate type
 * matches the event's static type. Dispose clears the table and then sets it to null, so any later
 * add, remove or dispatch call throws.
 */
using System;
using System.Collections.Generic;

public class AppEventDispatcher : IDisposable {

        #region fields

        protected Dictionary<AppEventType, Delegate> eventListeners;

        private bool disposed;

        #endregion

        public AppEventDispatcher() {

            eventListeners = new Dictionary<AppEventType, Delegate>();

        }

        ~AppEventDispatcher() {

            Dispose(false);

        }

        public void Dispose() {

            Dispose(true);

            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// The body runs only once. The finalizer passes false, so only the reference is dropped.
        /// An explicit Dispose also clears all listeners first.
        /// </summary>
        public void Dispose( bool disposing) {

            if( disposed) {
                return;
            }

            if( disposing) {

                RemoveAllListeners();

            }

            eventListeners = null;

            disposed = true;

        }

        /// <summary>
        /// Delegate.Combine throws if the new listener's delegate type differs from the one already
        /// stored, so every listener for a type must use the same TEvent.
        /// </summary>
        public void AddEventListener<TEvent>(AppEventType type, AppEventListener<TEvent> listener) where TEvent : AppEvent {
            Delegate del;
            if (eventListeners.TryGetValue(type, out del)) {
                eventListeners[type] = Delegate.Combine(del, listener);
            } else {
                eventListeners[type] = listener;
            }
        }

        /// <summary>
        /// A null listener removes the whole entry for the type. Otherwise only the last matching
        /// occurrence is taken off the chain.
        /// </summary>
        public void RemoveEventListener<TEvent>(AppEventType type, AppEventListener<TEvent> listener = null) where TEvent : AppEvent {
            Delegate del;
            if (eventListeners.TryGetValue(type, out del)) {
                if( listener == null) {
                    eventListeners[type] = Delegate.Remove(del, del);
                    eventListeners.Remove(type);
                    return;
                }
                // Removing the last listener leaves the key mapped to null, and dispatch then
                // treats that as having no listener.
                eventListeners[type] = Delegate.Remove(del, listener);
            }
        }

        public void RemoveAllListeners() {

            eventListeners.Clear();

        }

        public void DispatchEvent<TEvent>(TEvent evt) where TEvent : AppEvent {

            AppEventType type = evt.Type;

            Delegate del;
            if (eventListeners.TryGetValue(type, out del)) {
                // The cast uses the static TEvent. For example, the AppEvent<int> built by
                // DispatchEventWith only reaches listeners registered as
                // AppEventListener<AppEvent<int>>, and any other delegate type is skipped without
                // error.
                AppEventListener<TEvent> listener = del as AppEventListener<TEvent>;
                if (listener != null) {

                    listener.Invoke(evt);

                }
            }
        }

        public void DispatchEvent(AppEventType type) {

            DispatchEvent<AppEvent>(new AppEvent(type));

        }

        public void DispatchEventWith<T>(AppEventType type, T data) {

            DispatchEvent<AppEvent<T>>(new AppEvent<T>(type, data));

        }

        public void DispatchEventWith<T1, T2>(AppEventType type, T1 first, T2 second) {

            DispatchEvent<AppEvent<T1, T2>>(new AppEvent<T1, T2>(type, first, second));

        }

    }
