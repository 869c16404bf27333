using UnityEngine;

/// <summary>
/// The one instance of T, made on its own object on first use when there is none.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {

    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
