/*
 * Animates stars on a UI counter: each star passed to SetState spins a full turn, drops 100 units
 * and fades out over two seconds, with an optional sound, and the public methods route single
 * stars or all of them there.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Audio;
using WelbeVel.Common;

public class StarCounter : MonoBehaviour
{
    public GameObject[] Stars;
    public AudioClip Sfx;

    public void ActivateAll()
    {
        foreach (GameObject star in Stars)
        {
            SetState(star, true);
        }
    }

    public void DeactivateAll()
    {
        foreach (GameObject star in Stars)
        {
            SetState(star, false);
        }
    }

    public void Activate(int index)
    {
        ChangeState(index, true);
    }

    public void Deactivate(int index)
    {
        ChangeState(index, false);
    }

    private void ChangeState(int index, bool state)
    {
        // A call by index does nothing when there is no array or when the index is out of range.
        if (Stars == null)
        {
            return;
        }

        if (index >= 0 && index < Stars.Length)
        {
            SetState(Stars[index], state);
        }
    }

    private void SetState(GameObject go, bool state)
    {
        if (go != null)
        {
            var rectTransform = go.GetComponent<RectTransform>();
            rectTransform.DORotate(new Vector3(0, 0, 360), 2f, RotateMode.FastBeyond360);
            // The drop is measured from the position at call time, so a second call during a
            // running tween starts from a partly moved height.
            rectTransform.DOLocalMoveY(rectTransform.localPosition.y - 100, 2f).SetEase(Ease.InOutBack);
            go.GetComponent<Image>().DOFade(0f, 2f);
            if (Sfx != null)
            {
                // The sound plays through the shared AudioManager singleton as an effect sound at
                // full volume.
                Singleton<AudioManager>.Instance.PlayOneShot(Sfx, 1f, SoundType.FX);
            }
        }
    }
}
