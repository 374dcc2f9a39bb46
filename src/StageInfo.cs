/*
 * Stage intro popup that fills in the level number and three score thresholds from GameConfig and
 * slides in from above after 0.3 s. OK slides it out, then sends Msg_Sight, which starts
 * SceneBattle's camera flyover, and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StageInfo : MonoBehaviour ,LayerOderInterface {

    public Text level;

    public Text GoldScore;

    public Text SilverScore;

    public Text TongScore;

    public Text TargetScore;

    public RectTransform bg;

	void Start () {
        Init();
        bg.anchoredPosition += Vector2.up * 1700;
        StartCoroutine(IntoAct());
        LayerOderManager.GetInstance().Push(this);
    }

    void OnDestroy()
    {
        LayerOderManager.GetInstance().Remove(this);
    }

    /// <summary>
    /// Left empty, so a back call leaves this popup in place.
    /// </summary>
    public void OnBack()
    {
    }

    void Update()
    {

    }

    void Init()
    {
        level.text = "STAGE " + GameConfig.LevelId;
        // taskOneScore fills both TargetScore and TongScore; taskTwoScore and taskThreeScore fill
        // Silver and Gold.
        TargetScore.text = "TARGET SCORE : " + GameConfig.GetInstance().config.taskOneScore;
        TongScore.text = GameConfig.GetInstance().config.taskOneScore + " SCORE";
        SilverScore.text = GameConfig.GetInstance().config.taskTwoScore + " SCORE";
        GoldScore.text = GameConfig.GetInstance().config.taskThreeScore +" SCORE";
    }

    public void OnClickOK()
    {
        OutToAct();
    }

    public IEnumerator IntoAct()
    {
        yield return new WaitForSeconds(0.3f);
        bg.DOAnchorPos(Vector2.zero, 0.3f).SetEase(Ease.OutBack);
    }

    public void OutToAct()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(bg.DOAnchorPos(new Vector2(0, 1800), 0.3f).SetEase(Ease.OutSine));
        seq.AppendCallback(() => {
            // Msg_Sight goes out before the popup is destroyed, so the flyover starts as it
            // closes.
            MSGCenter.GetInstance().RunListener("Msg_Sight", null);
            Destroy(gameObject);
        });
        seq.SetAutoKill(true).Play();
    }
}
