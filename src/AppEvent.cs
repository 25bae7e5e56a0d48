/*
 * Event objects passed through the dispatcher: a base class that carries only an AppEventType, and
 * generic subclasses that carry one or two payload values. Every property has a protected setter,
 * so only subclasses can change it after construction.
 */
using System;
public class AppEvent {

        public AppEvent(AppEventType type) {
            Type = type;
        }

        public AppEventType Type {
            get;
            protected set;
        }

    }

    public class AppEvent<T1, T2> : AppEvent {

        /// <summary>
        /// Payload arguments that are left out take their type's default value, such as null or
        /// zero.
        /// </summary>
        public AppEvent(AppEventType type, T1 first = default(T1), T2 second = default(T2)) : base(type) {
            First = first;
            Second = second;
        }

        public T1 First {
            get;
            protected set;
        }

        public T2 Second {
            get;
            protected set;
        }

    }

    public class AppEvent<T> : AppEvent {

        public AppEvent( AppEventType type, T data = default(T)) : base(type) {
            Data = data;
        }

        public T Data {
            get;
            protected set;
        }

    }
