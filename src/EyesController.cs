/*
 * Animates both eye sprites together, first one second after Awake and then every three seconds.
 * Each run drives their height along m_CloseCurve and then m_OpenCurve for about 0.15 seconds
 * each, mapping curve values onto 0.01 to 0.5, with the range reversed in the second phase. The
 * width stays what the left eye had at Awake.
 */
using System.Collections;
using UnityEngine;
public class EyesController : MonoBehaviour
{
    public SpriteRenderer m_LeftEye;
    public SpriteRenderer m_RightEye;
    public AnimationCurve m_CloseCurve;
    public AnimationCurve m_OpenCurve;
    private Vector2 m_SizeBuffer;
    private void Awake()
    {
        m_SizeBuffer = m_LeftEye.size;
        InvokeRepeating("AnimateEyes", 1.0f, 3.0f);
    }
    private void AnimateEyes()
    {
        StartCoroutine(AnimateEyesCoroutine());
    }
    private IEnumerator AnimateEyesCoroutine()
    {
        float time = 0.0f;
        while (time < 1.0f)
        {
            // Dividing by 0.15 makes time reach 1 after about 0.15 seconds of frames. The last
            // step can pass 1, but Mathf.Lerp clamps its factor.
            time += (Time.deltaTime / 0.15f);
            m_SizeBuffer.y = Mathf.Lerp(0.01f, 0.5f, m_CloseCurve.Evaluate(time));
            m_LeftEye.size = m_SizeBuffer;
            m_RightEye.size = m_SizeBuffer;
            yield return null;
        }
        time = 0.0f;
        while (time < 1.0f)
        {
            time += (Time.deltaTime / 0.15f);
            m_SizeBuffer.y = Mathf.Lerp(0.5f, 0.01f, m_OpenCurve.Evaluate(time));
            m_LeftEye.size = m_SizeBuffer;
            m_RightEye.size = m_SizeBuffer;
            yield return null;
        }
    }
}
