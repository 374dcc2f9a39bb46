/*
 * Shows a hit-result image on each Msg_HitResult: the int payload picks a sprite, which pops from
 * half scale and fades in over 0.2 s, holds, then fades out over 0.4 s. Results arriving while act
 * is set are dropped, not queued.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResTxt : MonoBehaviour
{
    public Image self;

    public Sprite[] sprits = new Sprite[12];

    private bool act;

    private void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_HitResult", OnHitResult);
    }

    private void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_HitResult", OnHitResult);
    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void OnHitResult(object data)
    {
        if (act)
        {
            return;
        }
        act = true;
        // The payload must be a boxed int within the bounds of sprits.
        int index = (int)data;
        self.sprite = sprits[index];

        self.SetNativeSize();
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
        self.DOFade(1f, 0.2f).SetEase(Ease.Linear);
        Sequence seq = DOTween.Sequence();
        // act clears about 1.8 s after the message: a 1.4 s hold plus a 0.4 s fade.
        seq.AppendInterval(1.4f);
        seq.Append(self.DOFade(0f, 0.4f).SetEase(Ease.Linear));
        seq.AppendCallback(() =>
        {
            act = false;
        });
        seq.SetAutoKill(true);
        seq.Play();
    }
}
