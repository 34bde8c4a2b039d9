// Stand-in for the game's Android activity, reached through AndroidJavaClass
// ("com.unity3d.player.UnityPlayer").currentActivity. Every call is recorded in Host.AndroidCalls.
// Its billing answers unpaid: "buy" sends giveBuyNo to the object named WaitGive, and only a test's
// own Host.BillingPaid makes it send giveBuy. "exit" asks the engine to quit.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName, params object[] args)
		{
			Host.AndroidCalls.Add((methodName, args));
			if (methodName == "buy") Engine.messages.Add(("WaitGive", Host.BillingPaid ? "giveBuy" : "giveBuyNo"));
			else if (methodName == "exit") Application.Quit();
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject =>
			className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)new AndroidJavaObject() : null;
	}
}
