/*
 * On first access, instance creates a GameObject named after T, marks it DontDestroyOnLoad and
 * adds T. Later accesses reuse that component until it is destroyed.
 */
using UnityEngine;

//单例基类：第一次使用时创建，切换场景不销毁
public class MonoInstance<T> : MonoBehaviour where T : MonoBehaviour {

	static T _instance;

	public static T instance {
		get {
			if(_instance == null){
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}
}
