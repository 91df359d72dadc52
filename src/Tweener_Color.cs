/*
 * Tweens the colour of a UI Image or a SpriteRenderer through a list of states, using the Tweener
 * base for timing and state indices. Each step blends from the current state's colour to the next
 * state's colour over the next state's duration. If that state has a curve, the curve shapes the
 * blend.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Tweener_Color : Tweener
{
    [System.Serializable]
    public class State
    {
        public float m_Duration;
        public bool m_HasCurve;
        public AnimationCurve m_Curve;
        public Color m_Color;
    }
    public List<State> m_States;
    protected override void AwakeSpecific()
    {
        // Unless the start state is overridden, state 0 takes the component's colour at Awake, and
        // Stop later restores that colour.
        if(m_IsUI)
        {
            m_Image = GetComponent<Image>();
            if(!m_OverrideStartState)
            {
                m_States[0].m_Color = m_Image.color;
            }
        }
        else
        {
            m_SpriteRenderer = GetComponent<SpriteRenderer>();
            if(!m_OverrideStartState)
            {
                m_States[0].m_Color = m_SpriteRenderer.color;
            }
        }
    }
    public override void Stop()
    {
        base.Stop();
        if(m_IsUI)
        {
            m_Image.color = m_States[0].m_Color;
        }
        else
        {
            m_SpriteRenderer.color = m_States[0].m_Color;
        }
    }
    protected override void UpdateSpecific(float _Dt)
    {
        State current = m_States[m_CurrentStateId];
        State nextState = m_States[m_NextStateId];
        if (m_Time < 1.0f)
        {
            // Progress is a fraction of the target state's duration. For example, a 0.5 second
            // state gains 0.032 per 0.016 second frame and passes 1 on the 32nd frame. Color.Lerp
            // clamps the factor, so an overshoot still gives the target colour.
            m_Time += _Dt / nextState.m_Duration;
            float factor = 0.0f;
            if (nextState.m_HasCurve)
            {
                factor = nextState.m_Curve.Evaluate(m_Time);
            }
            else
            {
                factor = m_Time;
            }
            if(m_IsUI)
            {
                m_Image.color = Color.Lerp(current.m_Color, nextState.m_Color, factor);
            }
            else
            {
                m_SpriteRenderer.color = Color.Lerp(current.m_Color, nextState.m_Color, factor);
            }
        }
        else
        {
            // The frame on which m_Time has reached 1 only calls GoToNextState and sets no colour.
            GoToNextState();
        }
    }
    protected override int GetStateCount()
    {
        return m_States.Count;
    }
}
