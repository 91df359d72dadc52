/*
 * Builds rows of randomly placed, tilted quads from the prefab when created and parents them to
 * this object. Each quad can also get a random size, which its sprite and box collider share.
 */
using UnityEngine;

public class RandomQuads : MonoBehaviour {
    public GameObject m_QuadPrefab;
    public float m_MaxAngle = 20f;
    public float m_LineHeight = 0.5f;
    public float m_MaxYRand = 0.5f;
    public int m_MinQuadPerLine = 1;
	public int m_MaxQuadPerLine = 5;

	public bool m_RandomizeSize;
	public float m_MinXSize;
	public float m_MaxXSize;
	public float m_MinYSize;
	public float m_MaxYSize;

    public float m_XOffset = 2.5f;
    public float m_YOffset = 5f;
    float m_LineY;

    Transform m_Transform;
    Vector3 m_PosBuffer;

    void Awake() {
        m_Transform = transform;
        m_PosBuffer = Vector3.zero;

        GenerateQuads();
    }

    void GenerateQuads() {
        do {
            // The int Random.Range excludes its upper bound, so a row gets from m_MinQuadPerLine
            // up to m_MaxQuadPerLine minus one quads.
            int count = Random.Range(m_MinQuadPerLine, m_MaxQuadPerLine);
            for (int i = 0; i < count; i++) {
                m_PosBuffer.Set(Random.Range(-m_XOffset, m_XOffset), m_Transform.position.y + m_LineY + Random.Range(0f, m_MaxYRand), 0);
                var go = Instantiate(
                    m_QuadPrefab,
                    m_PosBuffer,
                    m_QuadPrefab.transform.rotation
                );

                go.transform.rotation = Quaternion.AngleAxis(Random.Range(-m_MaxAngle, m_MaxAngle), Vector3.forward);

				if (m_RandomizeSize) {
					var renderer = go.GetComponent<SpriteRenderer>();
					var collider = go.GetComponent<BoxCollider2D>();

					var size = new Vector2(Random.Range(m_MinXSize, m_MaxXSize), Random.Range(m_MinYSize, m_MaxYSize));
					renderer.size = size;
					collider.size = size;
				}

                go.transform.parent = m_Transform;
            }

            // Rows repeat every m_LineHeight from this object's height while m_LineY stays within
            // m_YOffset. With the defaults 0.5 and 5 that gives 11 rows, and there is always at
            // least one.
            m_LineY += m_LineHeight;
        } while(m_LineY <= m_YOffset);
    }
} //class RandomQuads
