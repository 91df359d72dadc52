/*
 * Base of the behaviours the scene holds only once. Instance finds the T of the scene the first
 * time it is asked for and keeps it; once the kept one has been destroyed it is looked for again.
 * It is null when the scene holds none.
 */
using UnityEngine;

public class SingletonMB<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            // Unity's == is true for a destroyed object, so a destroyed one is replaced.
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
            }
            return m_Instance;
        }
    }
}
