/*
 * Plays the shared "tap" clip through this object's AudioSource on pointer press, but only while
 * sound effects are on and the attached control allows it. Start sets up the source, then looks
 * for a Button, then a Toggle, then a MyToggle, and keeps only the first one it finds. CanSound
 * later checks that one control.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AudioSource))]
public class ButtonSound : MonoBehaviour,IPointerDownHandler {
    AudioSource source;
    AudioClip clip;
    Button btn;
    Toggle tg;
    MyToggle mytg;
    void Start () {
        source = GetComponent<AudioSource>();
        source.playOnAwake = false;
        clip = SoundManager.GetInstance().GetAudioClip("tap");
        source.clip = clip;
        source.loop = false;
        btn = GetComponent<Button>();
        if (btn == null) {
            tg = GetComponent<Toggle>();
            if (tg == null) {
                mytg = GetComponent<MyToggle>();
            }
        }
	}
    void Update () {
	
	}

    /// <summary>
    /// If Start found no Button, Toggle or MyToggle, this returns false and the press stays silent.
    /// </summary>
    bool CanSound() {
        if (btn != null) {
            if (btn.interactable)
                return true;
            else
                return false;
        } else if (tg != null) {
            if (tg.interactable)
                return true;
            else
                return false;
        } else if (mytg != null) {
            return mytg.CanPlaySound();
        }
        return false;
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (SoundManager.GetInstance().isEffectOpen() && CanSound()) {
            source.Play();
        }
    }
}
