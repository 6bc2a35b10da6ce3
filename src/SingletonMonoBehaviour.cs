using UnityEngine;

/// <summary>
/// SingletonMonoBehaviourをClassのお尻につけ
/// </summary>
public class  SingletonMonoBehaviour<T> : MonoBehaviour
	where T: MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// The lookup is lazy and cached; a destroyed Unity object compares equal to null, so
			// the scene is searched again, and if none exists null is returned after an error is
			// logged.
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					Debug.LogError(typeof(T) + "is nothing");
				}//nullcheck!
			}//instanceCheck!
			return instance;
		}//get
	}
}
