// Stand-in for the Unity player's Java bridge (AndroidJavaClass / AndroidJavaObject): the only Java
// object it reaches is the activity stand-in in Activity.cs.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly object target;
        internal AndroidJavaObject(object target) { this.target = target; }

        /// <summary>
        /// Invokes an instance method of the target; Unity calls a static Java method.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) => Call(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Call(methodName, args);

        object Call(string methodName, object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
            if (m == null) throw new InvalidOperationException("java.lang.NoSuchMethodError: " + methodName);
            return m.Invoke(target, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            if ((string)target == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject(new Android.Activity());
            throw new InvalidOperationException("java.lang.NoSuchFieldError: " + fieldName);
        }
    }
}
