using System;
using GameSparks.RT;
using GameSparks.Platforms;
using GameSparks.Core;

/// <summary>
/// Helpers for setting and getting Unity values to RTData
/// </summary>
/// <remarks>
/// See the <see href="http://api-docs.gamesparks.net/portal-platform-api/unity/unity-sdk-methods-and-functions.html"> SDK page on Vector3 extension methods </see> for more details.
/// </remarks>
public static class RTDataExtensions
{
	/// <summary>
	/// Sets Unity Vector2 into RTData.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="index">Index.</param>
	/// <param name="vector2">Vector2.</param>
	public static RTData SetVector2(this RTData data, uint index, UnityEngine.Vector2 vector2)
	{
		// Only x and y are written, so GetVector3 and GetVector4 on this index return null because
		// z or w is never set.
		data.SetRTVector(index, new RTVector(vector2.x, vector2.y));
		return data;
	}

	/// <summary>
	/// Gets Unity Vector2 from RTData.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="index">Index.</param>
	public static UnityEngine.Vector2? GetVector2(this RTData data, uint index)
	{
		// The vector is looked up twice. An index with no vector gives null rather than a zero
		// vector, so callers can tell "absent" from the origin.
		if (data.GetRTVector(index).HasValue)
		{
			RTVector v = data.GetRTVector(index).Value;
			// x and y are read with .Value on the assumption that any stored vector carries both.
			// A vector set with fewer components would throw here.
			return new UnityEngine.Vector2(v.x.Value, v.y.Value);
		}
		return null;
	}

	/// <summary>
	/// Sets Unity Vector3 into RTData.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="index">Index.</param>
	/// <param name="vector3">Vector3.</param>
	public static RTData SetVector3(this RTData data, uint index, UnityEngine.Vector3 vector3)
	{
		// Stores three components. GetVector2 on the same index still succeeds and drops z, while
		// GetVector4 returns null since w is missing.
		data.SetRTVector(index, new RTVector(vector3.x, vector3.y, vector3.z));
		return data;
	}

	/// <summary>
	/// Gets Unity Vector3 from RTData.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="index">Index.</param>
	public static UnityEngine.Vector3? GetVector3(this RTData data, uint index)
	{
		// Null means either nothing is stored at this index or the stored vector has no z.
		if (data.GetRTVector(index).HasValue)
		{
			RTVector v = data.GetRTVector(index).Value;
			// A two-component vector written by SetVector2 ends here as null rather than getting z
			// = 0.
			if (!v.z.HasValue)
				return null;
			return new UnityEngine.Vector3(v.x.Value, v.y.Value, v.z.Value);
		}
		return null;
	}

	/// <summary>
	/// Sets Unity Vector4 into RTData.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="index">Index.</param>
	/// <param name="vector4">Vector4.</param>
	public static RTData SetVector4(this RTData data, uint index, UnityEngine.Vector4 vector4)
	{
		data.SetRTVector(index, new RTVector(vector4.x, vector4.y, vector4.z, vector4.w));
		return data;
	}

	/// <summary>
	/// Gets Unity Vector4 from RTData.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="index">Index.</param>
	public static UnityEngine.Vector4? GetVector4(this RTData data, uint index)
	{
		if (data.GetRTVector(index).HasValue)
		{
			RTVector v = data.GetRTVector(index).Value;
			// Only w is checked. The code relies on a vector with w also having z, which holds for
			// anything written by SetVector4.
			if (!v.w.HasValue)
				return null;
			return new UnityEngine.Vector4(v.x.Value, v.y.Value, v.z.Value, v.w.Value);
		}
		return null;
	}
}

/// <summary>
/// Add this to your scene to get the default GameSparks platform added on start.
/// </summary>
public class GameSparksUnity : UnityEngine.MonoBehaviour
{

	/// <summary>
	/// Nothing in this component reads this field. Preview mode below is taken from the static
	/// GameSparksSettings.PreviewBuild instead.
	/// </summary>
	public GameSparksSettings settings;
	
	void Start()
	{
		// The platform is added to this same GameObject on Start, so the connection lives and dies
		// with this object.
		gameObject.AddComponent<DefaultPlatform>();
	}

	void OnGUI()
	{

		// OnGUI runs several times per frame, so this check and the layout below repeat on every
		// GUI event while preview is on.
		if (GameSparksSettings.PreviewBuild)
		{
			// The area covers the whole screen. FlexibleSpace then pushes the row to the bottom,
			// giving a 200x25 label 10 pixels in from the left edge.
			UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height));
			UnityEngine.GUILayout.BeginVertical();
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Space(10);
			UnityEngine.GUILayout.Label("GameSparks Preview mode", UnityEngine.GUILayout.Width(200), UnityEngine.GUILayout.Height(25));
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.EndVertical();
			UnityEngine.GUILayout.EndArea();
		}
	}
}
