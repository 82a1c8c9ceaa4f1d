// Stand-in for the Android device's toast notification: prints "Toast: text".
using System;

public static class AndroidToast {
	public static void ShowToastNotification(string text, int duration) {
		Console.WriteLine("Toast: " + text);
	}
}
