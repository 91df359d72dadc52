/*
 * Keeps the number of obstacles resting stacked, counted up and down by PhysicActivator.
 */
using UnityEngine;

public class StackManager : SingletonMB<StackManager>
{
    private int m_Count;

    public void CountUp()
    {
        m_Count++;
    }

    public void CountDown()
    {
        m_Count--;
    }
}
