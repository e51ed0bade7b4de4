/*
 * Gives each component type T one shared instance. Instance returns the cached one, or else one
 * found in the scene, or else a T added to a new hidden GameObject; Awake caches the first one to
 * wake.
 */
using UnityEngine;




public class SingletonForScripts<T> : MonoBehaviour  where T : Component {

	private static T _instance;
	
	public static T Instance {
		get {
			if (_instance == null) {
				
				_instance = FindObjectOfType (typeof(T)) as T;
				
				
				if (_instance == null) {
					
					GameObject temp = new GameObject ();
					temp.hideFlags = HideFlags.HideAndDontSave;
					_instance = temp.AddComponent (typeof(T)) as T;
					
				}
				
			}
			return _instance;
		}
	}

	
	public virtual void Awake () {
		if (_instance == null) {
			
			_instance = this as T;
			
		} else {
		}
	}
} 
