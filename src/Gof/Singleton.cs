/*
 * Lazily creates one instance per type T, using a double-checked lock so only the first caller
 * constructs it.
 */
namespace Gof {
    using System;

    public abstract class Singleton<T> where T : class {
        protected Singleton() { }
        private static T sInstance = (T)((object)null);
        private static readonly object sync = new object();
        private static readonly Type[] EmptyTypes = new Type[0];
        public static T Instance {
            get {
                if (Singleton<T>.sInstance == null) {
                    lock (Singleton<T>.sync) {
                        if (Singleton<T>.sInstance == null) {
                            // The true argument lets Activator call a non-public constructor,
                            // which is why subclasses such as InReviewResourceManager can keep
                            // theirs private.
                            Singleton<T>.sInstance = (Activator.CreateInstance(typeof(T), true) as T);
                        }
                    }
                }
                return Singleton<T>.sInstance;
            }
        }
    }
}
