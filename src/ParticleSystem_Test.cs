/*
 * Scrubs a particle effect to chosen points in time instead of letting it run freely. Times are
 * kept in real seconds in m_PlaybackTime and multiplied by playbackSpeed before each Simulate
 * call, which fast-forwards the system and its child systems to that point. The time is then
 * written to the system clock. The step, slider and load methods all take this path, while
 * GetPlaybackTime converts the clock back into seconds. Start must run before stepping, because
 * Start sets the bounds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParticleSystem_Test : MonoBehaviour
{
    //粒子系统
	public ParticleSystem m_ParticleSystem;
    //最大持续时间
    public float m_MaxDuration;
    //最小持续时间
    public float m_MinDuration;
    //播放时间
    public float m_PlaybackTime;

    void Start ()
    {
		m_ParticleSystem = GetComponent<ParticleSystem>();

        Debug.Log(m_ParticleSystem.main.duration);
        m_MinDuration = 0f;
        // Duration divided by playback speed gives the end point in real seconds: a 5 s duration
        // at speed 2 gives 2.5.
        m_MaxDuration = m_ParticleSystem.main.duration / m_ParticleSystem.playbackSpeed ;
        m_PlaybackTime = m_MinDuration;
    }
    public void RightEffect() 
    {
        // The bound is checked before 0.1 is added, so the time can pass the maximum by up to one
        // step: 2.45 becomes 2.55.
        if(m_PlaybackTime < m_MaxDuration)
        {
            m_PlaybackTime += 0.1f;
            m_ParticleSystem.Simulate(m_PlaybackTime* m_ParticleSystem.playbackSpeed, true);
            m_ParticleSystem.time = m_PlaybackTime* m_ParticleSystem.playbackSpeed;
        }
    }
    public void LeftEffect() 
    {
        if (m_PlaybackTime > m_MinDuration)
        {
            
            m_PlaybackTime -= 0.1f;
            m_ParticleSystem.Simulate(m_PlaybackTime* m_ParticleSystem.playbackSpeed, true);
            m_ParticleSystem.time = m_PlaybackTime* m_ParticleSystem.playbackSpeed;
        }
            
    }
    public void PlayEffect()
    {
        m_ParticleSystem.Play();
    }
    public void PauseEffect()
    {
        if(m_ParticleSystem.isPaused)
            m_ParticleSystem.Play();
        else
            m_ParticleSystem.Pause();
    }
    public void SliderEffect(float value)
    {
        m_PlaybackTime = value ;
        m_ParticleSystem.Simulate(value* m_ParticleSystem.playbackSpeed, true);
        m_ParticleSystem.time = value * m_ParticleSystem.playbackSpeed;
    }

    public void LoadEffect(float time)
    {
        m_ParticleSystem = GetComponent<ParticleSystem>();

        m_PlaybackTime = time;
        m_ParticleSystem.Stop();
        m_ParticleSystem.Simulate(time * m_ParticleSystem.playbackSpeed, true);
        m_ParticleSystem.time = time * m_ParticleSystem.playbackSpeed;
    }

    public float GetPlaybackTime()
    {
        m_PlaybackTime = m_ParticleSystem.time / m_ParticleSystem.playbackSpeed;
        return m_PlaybackTime;
    }
}
