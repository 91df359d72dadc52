/*
 * Base of the tweens that step through a list of states. Play starts from state 0 towards state 1;
 * while playing, each frame hands the frame time to the subclass. GoToNextState moves on by one
 * state and stops once there is no state left to go to.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Tweener : MonoBehaviour
{
    public bool m_IsUI;
    public bool m_OverrideStartState;

    protected Image m_Image;
    protected SpriteRenderer m_SpriteRenderer;
    protected int m_CurrentStateId;
    protected int m_NextStateId;
    protected float m_Time;

    private bool m_IsPlaying;

    protected void Awake()
    {
        AwakeSpecific();
    }

    protected void Update()
    {
        if (m_IsPlaying)
        {
            UpdateSpecific(Time.deltaTime);
        }
    }

    public void Play()
    {
        m_CurrentStateId = 0;
        m_NextStateId = 1;
        m_Time = 0.0f;
        m_IsPlaying = true;
    }

    protected void GoToNextState()
    {
        m_CurrentStateId = m_NextStateId;
        m_NextStateId++;
        m_Time = 0.0f;

        if (m_NextStateId >= GetStateCount())
        {
            Stop();
        }
    }

    public virtual void Stop()
    {
        m_IsPlaying = false;
    }

    protected abstract void AwakeSpecific();
    protected abstract void UpdateSpecific(float _Dt);
    protected abstract int GetStateCount();
}
