// Stand-in for the Prime31 Android plug-in: a toast is printed.
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void showToast(string text, bool useShortDuration) => Engine.Print("Toast " + text);
	}
}
