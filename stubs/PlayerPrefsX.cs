// Stands in for PlayerPrefsX, the helper that keeps arrays, vectors and rotations in PlayerPrefs:
// each value is one PlayerPrefs string (JSON) under exactly the key it is given.
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	static void Set(string key, object value) { PlayerPrefs.SetString(key, JsonSerializer.Serialize(value)); }
	static T[] Get<T>(string key)
	{
		string s = PlayerPrefs.GetString(key);
		return s == "" ? new T[0] : JsonSerializer.Deserialize<T[]>(s);
	}
	static float[] F(Vector3 v) { return new[] { v.x, v.y, v.z }; }
	static float[] F(Quaternion q) { return new[] { q.x, q.y, q.z, q.w }; }
	static Vector3 V(float[] f) { return f.Length == 0 ? Vector3.zero : new Vector3(f[0], f[1], f[2]); }
	static Quaternion Q(float[] f) { return f.Length == 0 ? Quaternion.identity : new Quaternion(f[0], f[1], f[2], f[3]); }

	/// <summary>
	/// The setters return nothing here, whereas PlayerPrefsX's setters report success as a bool.
	/// </summary>
	public static void SetStringArray(string key, string[] v) { Set(key, v); }
	public static void SetIntArray(string key, int[] v) { Set(key, v); }
	public static void SetFloatArray(string key, float[] v) { Set(key, v); }
	public static void SetBoolArray(string key, bool[] v) { Set(key, v); }
	public static void SetVector3Array(string key, Vector3[] v) { Set(key, v.Select(F).ToArray()); }
	public static void SetQuaternionArray(string key, Quaternion[] v) { Set(key, v.Select(F).ToArray()); }
	public static void SetVector3(string key, Vector3 v) { Set(key, F(v)); }
	public static void SetQuaternion(string key, Quaternion q) { Set(key, F(q)); }

	public static string[] GetStringArray(string key) { return Get<string>(key); }
	public static int[] GetIntArray(string key) { return Get<int>(key); }
	public static float[] GetFloatArray(string key) { return Get<float>(key); }
	public static bool[] GetBoolArray(string key) { return Get<bool>(key); }
	public static Vector3[] GetVector3Array(string key) { return Get<float[]>(key).Select(V).ToArray(); }
	public static Quaternion[] GetQuaternionArray(string key) { return Get<float[]>(key).Select(Q).ToArray(); }
	public static Vector3 GetVector3(string key) { return V(Get<float>(key)); }
	public static Quaternion GetQuaternion(string key) { return Q(Get<float>(key)); }
}
