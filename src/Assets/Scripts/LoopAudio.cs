/*
 * Fades a looping AudioSource in and out through four phases. PlayAudio starts a fade-in, or
 * reverses a fade-out, and launches the PlaySequence coroutine when the sound is off. StopAudio
 * switches to a fade-out. Each frame, the coroutine moves a volume rate toward full, where the
 * phase becomes ON, or toward zero, where it stops the source and returns to OFF. The volume the
 * source had at Start is the full level that the rate scales.
 */
using System.Collections;
using UnityEngine;
public class LoopAudio : MonoBehaviour
{
    /// <summary>
    /// theDelay is the fade time in seconds; zero or less jumps straight to full volume.
    /// </summary>
    public void PlayAudio(float theDelay)
    {
        // In START or ON nothing happens, so repeated calls don't restart the sound.
        switch (itsPhase)
        {
            case enumLoopAudioPhase.OFF:
                itsPhase = enumLoopAudioPhase.START;
                if (0.0f < theDelay)
                {
                    itsVolumeRate = 0.0f;
                    // For example, a delay of 0.1 gives speed 10, so the rate rises from 0 to 1
                    // over 0.1 seconds of frame time.
                    itsVolumeSpeed = 1.0f / theDelay;
                }
                else
                {
                    itsVolumeRate = 1.0f;
                    itsVolumeSpeed = 1.0f;
                }
                itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                StartCoroutine("PlaySequence");
                break;
            // Mid fade-out, the coroutine is still running, so the fade just reverses from the
            // current rate without starting it again.
            case enumLoopAudioPhase.STOP:
                itsPhase = enumLoopAudioPhase.START;
                if (0.0f < theDelay)
                {
                    itsVolumeSpeed = 1.0f / theDelay;
                }
                else
                {
                    itsVolumeRate = 1.0f;
                    itsVolumeSpeed = 1.0f;
                }
                itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                break;
        }
    }
    public void StopAudio(float theDelay)
    {
        // In OFF or STOP nothing happens, so a second stop keeps the first fade speed.
        switch (itsPhase)
        {
            case enumLoopAudioPhase.START:
            case enumLoopAudioPhase.ON:
                itsPhase = enumLoopAudioPhase.STOP;
                if (0.0f < theDelay)
                {
                    itsVolumeSpeed = 1.0f / theDelay;
                }
                else
                {
                    // With no delay the rate drops to zero at once, but the source stops only on
                    // the coroutine's next step.
                    itsVolumeRate = 0.0f;
                    itsVolumeSpeed = 1.0f;
                }
                break;
        }
    }

    private IEnumerator PlaySequence()
    {
        itsAudioSource.Play();
        isActive = true;
        while (isActive)
        {

            // ON and OFF leave the volume unchanged, and the loop only waits a frame.
            switch (itsPhase)
            {
                case enumLoopAudioPhase.START:
                    itsVolumeRate += itsVolumeSpeed * Time.deltaTime;
                    if (1.0f < itsVolumeRate)
                    {
                        itsVolumeRate = 1.0f;
                        itsPhase = enumLoopAudioPhase.ON;
                    }
                    itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                    break;
                case enumLoopAudioPhase.STOP:
                    itsVolumeRate -= itsVolumeSpeed * Time.deltaTime;
                    if (itsVolumeRate < 0)
                    {
                        itsVolumeRate = 0.0f;
                        // Only reaching zero ends the loop, and skipping the yield lets the stop
                        // below run in the same frame.
                        isActive = false;
                    }
                    itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                    break;
            }
            if (isActive)
            {
                yield return null;
            }
        }
        itsAudioSource.Stop();
        // Going back to OFF lets the next PlayAudio start a fresh coroutine.
        itsPhase = enumLoopAudioPhase.OFF;
    }
    //----------------------------
    private AudioSource itsAudioSource;
    private float itsBaseVolume;

    private float itsVolumeRate;
    private float itsVolumeSpeed;
    //--------
    private enumLoopAudioPhase itsPhase  = enumLoopAudioPhase.OFF;
    //----
    private bool isActive  = false;
    //----------------------------
    void Start()
    {
        itsAudioSource = GetComponent<AudioSource>();
        // The source volume at this point is kept as full level, and every fade step overwrites
        // the source volume from it.
        itsBaseVolume = itsAudioSource.volume;
    }

    //------------------
    private enum enumLoopAudioPhase
    {
        OFF,
        START,
        ON,
        STOP
    }
}
