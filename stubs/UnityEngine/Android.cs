// Stands in for the Unity engine: the Android Java bridge. Constructing one works anywhere; a call only works on Android, which this never is.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        private static Exception OffAndroid()
        {
            return new PlatformNotSupportedException("Android Java calls need Android");
        }

        public void Call(string methodName, params object[] args)
        {
            throw OffAndroid();
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw OffAndroid();
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw OffAndroid();
        }

        public T GetStatic<T>(string fieldName)
        {
            throw OffAndroid();
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
