// Stand-ins for the outside pieces the game uses, not the real ones: 2D Toolkit's text mesh, the image
// effects, the ad service, and the Android side of notifications (the Java bridge and, under their Java
// class names, the activity and the notification plugin that would run on a device).
using System;
using System.Linq;
using UnityEngine;

/// <summary>2D Toolkit's text: the text only, nothing is drawn.</summary>
public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

/// <summary>The ad service: no ads, it prints that one was shown.</summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        if (Instance) { Destroy(gameObject); return; }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial() { Debug.Log("An interstitial ad was shown."); }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>An image effect: only switched on and off, nothing is drawn.</summary>
    public class NoiseAndScratches : MonoBehaviour { }

    /// <summary>An image effect: only switched on and off, nothing is drawn.</summary>
    public class SepiaTone : MonoBehaviour { }
}

namespace UnityEngine
{
    /// <summary>The Java bridge: calls go to the C# stand-in that carries the Java class's name.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal readonly object target;
        internal AndroidJavaObject(object target) { this.target = target; }

        public void Call(string methodName, params object[] args) { Invoke(target.GetType(), target, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(target.GetType(), target, methodName, args)); }
        public void Dispose() { }

        internal static object Invoke(Type type, object target, string methodName, object[] args)
        {
            return type.GetMethod(methodName).Invoke(target, args.Select(a => a is AndroidJavaObject j ? j.target : a).ToArray());
        }

        internal static T Wrap<T>(object value) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type _type;
        public AndroidJavaClass(string className) : base(null) { _type = typeof(AndroidJavaClass).Assembly.GetType(className); }

        public T GetStatic<T>(string fieldName) { return Wrap<T>(_type.GetField(fieldName).GetValue(null)); }
        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(_type, null, methodName, args)); }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static readonly object currentActivity = new object();
    }
}

namespace com.itworks.pushnotifications
{
    /// <summary>The device's notification plugin: keeps the messages and posts one when the interval has passed.</summary>
    public class PushNotifications
    {
        static readonly PushNotifications _instance = new PushNotifications();
        object _context;
        string[] _messages;
        float _sendAt;

        public static PushNotifications instance() { return _instance; }
        public void setContext(object context) { _context = context; }

        public void SendNotification(string[] messages, int seconds)
        {
            _messages = messages;
            _sendAt = Time.realtimeSinceStartup + seconds;
        }

        public bool getSend() { return _context != null && _messages != null && _messages.Length > 0 && Time.realtimeSinceStartup >= _sendAt; }
        public string currentMessage() { return getSend() ? _messages[UnityEngine.Random.Range(0, _messages.Length)] : ""; }
    }
}
