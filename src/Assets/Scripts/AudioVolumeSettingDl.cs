/*
 * Links a UI dial to the audio volume manager. The dial shows one tenth of the stored volume
 * position, and each dial change writes back the dial value times ten. A looping sample fades in
 * while the dial is being turned and fades out on release, and the setting is saved at that point.
 */
using UnityEngine;
using UnityEngine.UI;
public class AudioVolumeSettingDl : MonoBehaviour
{
    public UiDialControll itsUiDial;
    public Text itsAudioVolumeDisplay;

    private AudioVolumeManager itsAudioVolumeManager;
    private LoopAudio itsLoopAudio;
    private int itsPosition;
    //-----------------------
    void Awake()
    {
        // AudioVolumeManager and LoopAudio must be on the same GameObject as this script, because
        // Start and the dial handlers use them without checks.
        itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
        itsLoopAudio = GetComponent<LoopAudio>();
    }
    // Start is called before the first frame update
    void Start()
    {
        itsUiDial.SetDelegate( OnDialStart, OnDialStop, OnDialValue);
        // -----
        //音量値の設定に前回値を適用
        itsPosition = Mathf.RoundToInt(itsAudioVolumeManager.RefVolumePosition()*0.1f);
        itsUiDial.SetValue( itsPosition);
        if(itsAudioVolumeDisplay)
        {
            itsAudioVolumeDisplay.text = itsPosition.ToString("N0");
        }
    }
    private void OnDialStart()
    {
        itsLoopAudio.PlayAudio(0.1f);
    }
    private void OnDialStop()
    {
        // Prefs are saved only when a dial drag ends, not on every value change.
        itsAudioVolumeManager.SavePrefs();
        itsLoopAudio.StopAudio(0.1f);
    }
    private void OnDialValue(int theValue)
    {
        itsPosition = theValue;
        itsAudioVolumeManager.SetVolumePosition(itsPosition*10);
        if (itsAudioVolumeDisplay)
        {
            itsAudioVolumeDisplay.text = itsPosition.ToString("N0");
        }
    }

}
