using UnityEngine;

/// <summary>
/// Counts the level's time down to 0:0, borrowing 1000 ms from a second when the milliseconds run out.
/// </summary>
public class CountdownTimer : MonoBehaviour {

    public int m_seconds;
    public float m_miliseconds;

    void Update()
    {
        if (m_seconds <= 0 && m_miliseconds <= 0)
        {
            return;
        }
        m_miliseconds -= Time.deltaTime * 1000;
        if (m_miliseconds < 0)
        {
            if (m_seconds > 0)
            {
                m_seconds--;
                m_miliseconds += 1000;
            }
            else
            {
                m_miliseconds = 0;
            }
        }
    }
}
