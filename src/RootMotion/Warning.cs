/*
 * Logs a warning at most once: after the first message goes out, the shared logged flag stops
 * every later call while it stays true.
 */
using UnityEngine;

namespace RootMotion {
	public static class Warning {
		
		public static bool logged;
		
		public delegate void Logger(string message);
		
		// Logs a warning
		public static void Log(string message, Logger logger, bool logInEditMode = false) {
			// Outside play mode nothing is logged unless logInEditMode is true, and the flag stays
			// unset.
			if (!logInEditMode && !Application.isPlaying) return;
			if (logged) return;
			
			if (logger != null) logger(message);
			
			logged = true;
		}
		
		// Logs a warning
		public static void Log(string message, Transform context, bool logInEditMode = false) {
			if (!logInEditMode && !Application.isPlaying) return;
			if (logged) return;
			
			Debug.LogWarning(message, context);
			
			logged = true;
		}
	}
}
