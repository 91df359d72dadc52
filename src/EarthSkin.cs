using UnityEngine;

public class EarthSkin : MonoBehaviour {
    public bool m_ScaleUp;
	public SpriteRenderer m_Renderer;

	Transform m_Transform;
	Vector3 m_ScaleBuffer;
	Vector2 m_SizeBuffer;

    void Awake() {
		m_Transform = transform;
    }

    public void PlayAsNew() {

    }
}
