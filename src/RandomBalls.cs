/*
 * Fills an area with a random number of non-overlapping balls when created and parents each one to
 * this object. Each ball's sprite size and circle collider radius come from the same random
 * radius. Every placed circle is remembered so that later balls avoid it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomBalls : MonoBehaviour {
    public GameObject m_BallPrefab;
    public int m_MinBallCount = 10;
    public int m_MaxBallCount = 20;
    public float m_MinRadius = 0.3f;
    public float m_MaxRadius = 2.5f;
    public float m_XOffset = 2.5f;
    public float m_YOffset = 5f;

    Transform m_Transform;
    Vector3 m_PosBuffer;
    Vector2 m_SizeBuffer;
    List<Circle> m_ChosenCircles;

    void Awake() {        
        m_Transform = transform;

        m_PosBuffer = Vector3.zero;
        m_SizeBuffer = Vector2.zero;
        m_ChosenCircles = new List<Circle>();

        GenerateBalls();
    }

    void GenerateBalls() {
        // The maximum is inclusive here because the int Random.Range excludes its upper bound.
        int ballCount = Random.Range(m_MinBallCount, m_MaxBallCount + 1);
        for (int i = 0; i < ballCount; i++) {
            bool hasCollision;
            float randRadius = 0f;

            do {
                hasCollision = false;

                // X is drawn around world x 0, while y spans m_YOffset upward from this object's
                // height.
                m_PosBuffer.x = Random.Range(-m_XOffset, m_XOffset);
                m_PosBuffer.y = Random.Range(m_Transform.position.y, m_Transform.position.y + m_YOffset);
                randRadius = Random.Range(m_MinRadius, m_MaxRadius);


                for (int j = 0; j < m_ChosenCircles.Count; j++) {
                    // Two balls overlap when their centres are closer than the sum of their radii.
                    // A ball of radius 1 at (0, 1) and a new one of radius 0.8 at (1.5, 1) are 1.5
                    // apart, which is under 1.8, so the position and radius are drawn again.
                    if ((m_PosBuffer - m_ChosenCircles[j].m_Pos).magnitude < randRadius + m_ChosenCircles[j].m_Radius) {
                        j = m_ChosenCircles.Count;
                        hasCollision = true;
                    }
                }
            } while(hasCollision);


            m_SizeBuffer.Set(randRadius * 2f, randRadius * 2f);

            var go = Instantiate(
                m_BallPrefab,
                m_PosBuffer,
                m_BallPrefab.transform.rotation
            );

            go.transform.parent = m_Transform;

            var renderer = go.GetComponent<SpriteRenderer>();
            var collider = go.GetComponent<CircleCollider2D>();

            renderer.size = m_SizeBuffer;
            collider.radius = randRadius;


            Circle cir;
            cir.m_Pos = m_PosBuffer;
            cir.m_Radius = randRadius;
            m_ChosenCircles.Add(cir);
        }
    }

    public struct Circle {
        public Vector3 m_Pos;
        public float m_Radius;
    }
}
