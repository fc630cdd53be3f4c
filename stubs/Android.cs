/*
 * Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) and for the Android
 * activity behind it, the Java side of ExternalAndroidController: an ad service, not rebuilt.
 * UnityPlayer.currentActivity is the activity. It answers AdSwitch and HbSwitch from the settings
 * AD_SWITCH and HB_SWITCH (environment variables, 0 when unset) and prints one line for each other
 * call it has; a name it doesn't have throws, as Java does.
 */
using System;

namespace UnityEngine
{
    public class AndroidJavaException : Exception { public AndroidJavaException(string message) : base(message) { } }

    public class AndroidJavaObject
    {
        public virtual void CallStatic(string methodName, params object[] args) { throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName); }
        public virtual T CallStatic<T>(string methodName, params object[] args) { throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") { return (T)(object)AndroidActivity.current; }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }
    }

    public class AndroidActivity : AndroidJavaObject
    {
        internal static readonly AndroidActivity current = new AndroidActivity();
        static readonly string[] printed = { "PlayAd", "showPushAd", "hidePushAd", "offical_pay", "readly_pay", "MoreGame" };

        public override void CallStatic(string methodName, params object[] args)
        {
            if (Array.IndexOf(printed, methodName) < 0) { base.CallStatic(methodName, args); }
            Console.WriteLine("Android: " + methodName + "(" + string.Join(", ", args) + ")");
        }

        public override T CallStatic<T>(string methodName, params object[] args)
        {
            string setting = methodName == "AdSwitch" ? "AD_SWITCH" : methodName == "HbSwitch" ? "HB_SWITCH" : null;
            if (setting == null) { return base.CallStatic<T>(methodName, args); }
            int.TryParse(Environment.GetEnvironmentVariable(setting), out int value);
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
