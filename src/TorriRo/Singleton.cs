/*
 * Gives each MonoBehaviour type T one shared instance. On first access it is found in the scene
 * or, failing that, created on a new GameObject named after T.
 */
using UnityEngine;

namespace TorriRo
{
	/// <summary>
	/// Singleton.
	/// Base class for singletons that derive from MonoBehaviour.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour 
	{
		private static readonly object padlock = new object();

		public static T EditorInstance
		{
			get
			{
				lock(padlock)
				{
					Debug.Trace ("This method should only be used in Editor scripts", LogType.Error);
					return null;
				}

			}

		}

		/// <summary>
		/// Static fields are separate for each T, so each type keeps its own instance.
		/// </summary>
		protected static T instance;

		public static T Instance
		{
			get
			{
				if (!HasInstance())
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}

		public static bool HasInstance()
		{
			// The result is cached, so the scene search runs only while no instance is known.
			if(instance==null)
				instance = (T)(FindObjectOfType(typeof(T)));
			
			return (instance != null);
		}
	}
}
