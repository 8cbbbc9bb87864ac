using UnityEngine;

/// <summary>
/// Lazy singleton: the first access finds an existing T, or else creates a hidden persistent object
/// named "_" plus the type name.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get{
			// 포괄 단서. 한번 들어왔을 시, 재검색하지 않는다.
			if(instance == null){
				// 통칭 FindObject~~. 오브젝트 트리상에 T가 있는지 확인한다.
				instance = FindObjectOfType<T>();
				if (instance == null){
					// _TYPE 에 TYPE이 bstrings 포맷으로 합쳐진다.
					GameObject obj = new GameObject();
					instance = obj.AddComponent<T>();
					obj.name = "_" + typeof(T).ToString();
					DontDestroyOnLoad(obj);
				}
			}
			return instance;
		}
	}

	void OnApplicationQuit()
	{
		// Cleared on quit so a later access does not return an object that is being destroyed.
		instance = null;
	}
}
