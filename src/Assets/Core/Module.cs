using System;

namespace Assets.Core
{
    /// <summary>
    /// Holds the one instance of a game module. Modules keep their constructors private;
    /// Create makes the instance, Destroy disposes of it.
    /// </summary>
    public static class Module<T> where T : class, IDisposable
    {
        static T _instance;

        public static T Instance
        {
            get { return _instance; }
        }

        public static T Create()
        {
            if (_instance == null)
            {
                _instance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return _instance;
        }

        public static void Destroy()
        {
            if (_instance != null)
            {
                T inst = _instance;
                _instance = null;
                inst.Dispose();
            }
        }
    }
}
