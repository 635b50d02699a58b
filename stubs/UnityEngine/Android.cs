// Stand-in for the platform SDK that the game reaches through Android's Java bridge (sign-in, billing, share).
// This is a desktop player: there is no Java activity, so a call throws as Unity's bridge does off Android,
// and the game's code takes its desktop path (ServerInfo sets isUnityAKP, so nothing is paid or signed in).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { throw new Exception("no Java VM: " + className); }
        protected AndroidJavaObject() { }
        public void Call(string method, params object[] args) { throw new Exception("no Java VM"); }
        public T Call<T>(string method, params object[] args) { throw new Exception("no Java VM"); }
        public void CallStatic(string method, params object[] args) { throw new Exception("no Java VM"); }
        public T CallStatic<T>(string method, params object[] args) { throw new Exception("no Java VM"); }
        public T GetStatic<T>(string field) { throw new Exception("no Java VM"); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new Exception("no Java VM: " + className); }
    }
}
