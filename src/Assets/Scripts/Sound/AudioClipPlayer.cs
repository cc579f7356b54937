/*
 * Offers static one-shot sound calls for push, landing and clear. They use the clips and volumes
 * set on the single instance registered in Awake, and that instance's AudioSource plays them.
 * Awake must have run before any Play call.
 */
using UnityEngine;

// 効果音の再生管理
public class AudioClipPlayer : MonoBehaviour
{
	private static AudioClipPlayer itsPlayerInstance;
	private static AudioSource itsAudio;

	public AudioClip itsMoveClip;				// タイルがプッシャーで押し出されるときの効果音
	public float itsMoveVolume;					// タイルがプッシャーで押し出されるときの音量
	public AudioClip itsFallClip;				// タイルが定位置に落下したときの効果音
	public float itsFallVolume;					// タイルが定位置に落下したときの音量
	public AudioClip itsClearClip;				// ゲームクリアしたときの効果音
	public float itsClearVolume;				// ゲームクリアしたときの音量

	private void Awake()
	{
		// If several instances exist, the last one to wake is the one used.
		itsPlayerInstance = this;
		itsAudio = GetComponent<AudioSource>();
	}

	public static void PlayMove()
	{
		itsAudio.PlayOneShot( itsPlayerInstance.itsMoveClip , itsPlayerInstance.itsMoveVolume );
	}

	public static void PlayFall()
	{
		itsAudio.PlayOneShot( itsPlayerInstance.itsFallClip , itsPlayerInstance.itsFallVolume );
	}

	public static void PlayClear()
	{
		itsAudio.PlayOneShot( itsPlayerInstance.itsClearClip , itsPlayerInstance.itsClearVolume );
	}
}
