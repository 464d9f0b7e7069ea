/*
 * Wraps the UnityEngine.Debug drawing, logging and break calls behind [Conditional] attributes, so
 * in builds that define none of the listed symbols the calls and the evaluation of their arguments
 * are removed from the callers. Line and ray drawing and plain logs stay only under
 * DEBUG_LEVEL_LOG, the editor or development builds. Warnings also stay under DEBUG_LEVEL_WARN.
 * Errors and breaks stay at any of the three levels. Each method forwards its arguments unchanged.
 */
using System.Diagnostics;
using UnityEngine;

namespace UnityMock
{
	public static class Debug
	{
		/// <summary>
		/// The Conditional attributes combine as alternatives, so defining any one of these symbols
		/// keeps the call.
		/// </summary>
		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
			UnityEngine.Debug.DrawLine(start, end, color, duration);
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			UnityEngine.Debug.DrawLine(start, end, color);
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void DrawLine(Vector3 start, Vector3 end)
		{
			UnityEngine.Debug.DrawLine(start, end);
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
			UnityEngine.Debug.DrawRay(start, dir, color);
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void DrawRay(Vector3 start, Vector3 dir)
		{
			UnityEngine.Debug.DrawRay(start, dir);
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
			UnityEngine.Debug.DrawRay(start, dir, color, duration);
		}

		/// <summary>
		/// Break is kept at every debug level, so an error-only build still pauses here.
		/// </summary>
		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("DEBUG_LEVEL_WARN")]
		[Conditional("DEBUG_LEVEL_ERROR")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void Break()
		{
			UnityEngine.Debug.Break();
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("DEBUG_LEVEL_WARN")]
		[Conditional("DEBUG_LEVEL_ERROR")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void DebugBreak()
		{
			UnityEngine.Debug.DebugBreak();
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void Log(object message)
		{
			UnityEngine.Debug.Log(message);
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void Log(object message, UnityEngine.Object context)
		{
			UnityEngine.Debug.Log(message, context);
		}

		/// <summary>
		/// Errors are the widest-kept log calls: any level symbol, the editor or a development
		/// build keeps them.
		/// </summary>
		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("DEBUG_LEVEL_WARN")]
		[Conditional("DEBUG_LEVEL_ERROR")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void LogError(object message)
		{
			UnityEngine.Debug.LogError(message);
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("DEBUG_LEVEL_WARN")]
		[Conditional("DEBUG_LEVEL_ERROR")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void LogError(object message, UnityEngine.Object context)
		{
			UnityEngine.Debug.LogError(message, context);
		}

		/// <summary>
		/// Warnings survive log and warn levels but are dropped when only DEBUG_LEVEL_ERROR is
		/// defined.
		/// </summary>
		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("DEBUG_LEVEL_WARN")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void LogWarning(object message)
		{
			UnityEngine.Debug.LogWarning(message);
		}

		[Conditional("DEBUG_LEVEL_LOG")]
		[Conditional("DEBUG_LEVEL_WARN")]
		[Conditional("UNITY_EDITOR")]
		[Conditional("DEVELOPMENT_BUILD")]
		public static void LogWarning(object message, UnityEngine.Object context)
		{
			UnityEngine.Debug.LogWarning(message, context);
		}

		/// <summary>
		/// Always returns false, whatever symbols or build type are in effect, because a property
		/// cannot carry Conditional.
		/// </summary>
		public static bool isDebugBuild
		{
			get { return false; }
		}
	}
}
