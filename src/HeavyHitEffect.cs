/*
 * One-shot hit sprite. It stays hidden until Play is called. Over m_Duration it grows from
 * m_StartScale to an end size chosen by Play's percent, fading out along m_Curve, and then
 * destroys itself.
 */
using UnityEngine;

public class HeavyHitEffect : MonoBehaviour
{

    public float m_Duration;
    public AnimationCurve m_Curve;
    public Vector2 m_StartScale;
    public Vector2 m_MinEndScale;
    public Vector2 m_MaxEndScale;


    private Transform m_Transform;
    private Vector2 m_EndScale;
    private SpriteRenderer m_Renderer;
    private Color m_ColorBuffer;
    private float m_Time;

    void Awake()
    {
        m_Transform = transform;
        m_ColorBuffer = Color.white;

        m_Renderer = GetComponent<SpriteRenderer>();
        m_Renderer.enabled = false;
    }

	void Update ()
    {
        // Before Play, m_Time is 0, so elapsed time counts from game start. Play must run before
        // the first Update, or an object spawned later than m_Duration into the game destroys
        // itself at once.
        float time = Time.time - m_Time;

        if (time < m_Duration)
        {
            float percent = time / m_Duration;
            float curvePercent = m_Curve.Evaluate(percent);

            // The size goes through the renderer's size rather than the transform scale. Alpha
            // falls from 1 to 0 as the curve value rises from 0 to 1.
            m_Renderer.size = Vector2.Lerp(m_StartScale, m_EndScale, curvePercent);
            m_ColorBuffer.a = Mathf.Lerp(1.0f, 0.0f, curvePercent);
            m_Renderer.color = m_ColorBuffer;
        }
        else
        {
            Destroy(this.gameObject);
        }
	}


    public void Play(float _Percent)
    {
        m_Time = Time.time;

        m_ColorBuffer.a = 1.0f;
        m_Renderer.color = m_ColorBuffer;

        m_Renderer.size = m_StartScale;
        m_Renderer.enabled = true;

        // A percent of 0.5 picks the size halfway between the minimum and maximum end scales.
        // Vector2.Lerp clamps values outside 0 to 1.
        m_EndScale = Vector2.Lerp(m_MinEndScale, m_MaxEndScale, _Percent);
    }
}
