using UnityEngine;

/// <summary>
/// Instance is the scene's T, else a new object holding one.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{
			T instance = FindObjectOfType<T>();
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
