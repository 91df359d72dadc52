/*
 * Builds rows of randomly chosen shape prefabs when created and parents each shape to this object.
 * Each shape gets a random x within ±m_XOffset, sits up to m_MaxYRand above its row, and is tilted
 * up to m_MaxAngle around Z.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomShapes : MonoBehaviour {
    public List<GameObject> m_ShapePrefabs;
    public float m_MaxAngle = 20f;
    public float m_XOffset = 2.5f;
    public float m_YOffset = 5f;
    public float m_LineHeight = 0.5f;
    public float m_MaxYRand = 0.5f;
    public int m_MinShapePerLine = 1;
	public int m_MaxShapePerLine = 5;

    float m_LineY;

    Transform m_Transform;
    Vector3 m_PosBuffer;

    void Awake() {
        m_Transform = transform;
        m_PosBuffer = Vector3.zero;

        GenerateShapes();
    }

    void GenerateShapes() {
        do {
            // Each row holds m_MinShapePerLine up to m_MaxShapePerLine minus one shapes, because
            // the int Random.Range excludes its upper bound. Rows repeat every m_LineHeight while
            // within m_YOffset.
            int count = Random.Range(m_MinShapePerLine, m_MaxShapePerLine);
            for (int i = 0; i < count; i++) {
                var shapePref = m_ShapePrefabs[ Random.Range(0, m_ShapePrefabs.Count) ];

                m_PosBuffer.Set(Random.Range(-m_XOffset, m_XOffset), m_Transform.position.y + m_LineY + Random.Range(0f, m_MaxYRand), 0);

                var go = Instantiate(
                    shapePref,
                    m_PosBuffer,
                    shapePref.transform.rotation
                );
                go.transform.rotation = Quaternion.AngleAxis(Random.Range(-m_MaxAngle, m_MaxAngle), Vector3.forward);

                go.transform.parent = m_Transform;
            }

            m_LineY += m_LineHeight;
        } while(m_LineY <= m_YOffset);
    }
} //class RandomShapes
