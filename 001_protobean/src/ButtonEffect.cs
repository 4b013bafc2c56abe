/*
 * Gives UI buttons a press animation and a click sound. Awake makes sure a Button exists, then
 * attaches an Animator with a controller loaded from Resources. The static helpers play a click
 * clip, either from an AudioSource added to the button or from one kept on the main camera, gated
 * by AudioManager.ins settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonEffect : MonoBehaviour 
{
    void Awake() 
    {
        Button btn = GetComponent<Button>();
        // Adding a Button when none is present means setBtnAnimation always receives a non-null
        // Button.
        if (btn == null) {
            btn = gameObject.AddComponent<Button>();
        }
        setBtnAnimation(btn);
    }


    public void setBtnAnimation(Button btn)
    {
        // With the Animation transition, the Button drives its Animator's state triggers instead
        // of tinting colors.
        btn.transition = Selectable.Transition.Animation;
        Animator animator = btn.GetComponent<Animator>();
        if (animator == null)   animator = btn.gameObject.AddComponent<Animator>();
        animator.runtimeAnimatorController = Resources.Load("Prefabs/animation/ClickButton") as RuntimeAnimatorController;
    }

    /// <summary>
    /// 为button添加点击声音
    /// </summary>
    public static void SetBtnVoice(Button btn)
    {
        AudioSource audio = btn.gameObject.AddComponent<AudioSource>();
        audio.clip = Resources.Load<AudioClip>("Audio/110_ui_click");
        audio.playOnAwake = false;
        UnityAction call = delegate ()
        {
            // The sound setting and volume are read on each click, so later changes to
            // AudioManager.ins take effect without re-registering.
            if (AudioManager.ins.playSoundEffect)
            {
                audio.volume = AudioManager.ins.effectVolume;
                audio.Play();
            }
        };
        btn.onClick.AddListener(call);
    }

    /// <summary>
    /// 添加按钮点击声音
    /// </summary>
    public static void PlayBtnVoiceOnMainCamera()
    {
        if (!AudioManager.ins.playSoundEffect)
        {
            return;
        }
        AudioSource source = Camera.main.GetComponent<AudioSource>();
        // The clip and playOnAwake are set only when the camera's AudioSource is created here; an
        // AudioSource already on the camera keeps its own clip.
        if (source == null)
        {
            source = Camera.main.gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>("Audio/110_ui_click");
            source.playOnAwake = false;
        }
        source.volume = AudioManager.ins.effectVolume;
        source.Play();

    }
}
