// Stand-in for the Unity engine (UnityEngine): the Java bridge of Android players. The stand-in is a desktop
// player with no Java VM, so every call fails (the scripts only call it when the platform is Android).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected AndroidJavaObject() { }

		static Exception NoJava() { return new NotSupportedException("AndroidJavaObject: no Java VM on this platform"); }

		public T Call<T>(string methodName, params object[] args) { throw NoJava(); }
		public void Call(string methodName, params object[] args) { throw NoJava(); }
		public T CallStatic<T>(string methodName, params object[] args) { throw NoJava(); }
		public void CallStatic(string methodName, params object[] args) { throw NoJava(); }
		public T GetStatic<T>(string fieldName) { throw NoJava(); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { throw new NotSupportedException("AndroidJavaClass: no Java VM on this platform"); }
	}
}
