/*
 * One entry in the daily reward list. Set fills the day label, shows the icon that matches the
 * item type, dims every entry except today's, and hides the check mark for today and later days.
 * SetCheck animates today's check mark in, then opens the reward popup for the item type and runs
 * _action from that popup's callback.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Data;

public class DailyItem : BMRecycler
{
    [SerializeField] private tk2dTextMesh dayText;
    [SerializeField] private GameObject[] itemObjs;
    [SerializeField] private GameObject blackObj;
    [SerializeField] private tk2dSlicedSprite checkObj;
    [SerializeField] private tk2dTextMesh[] countText;
    [SerializeField] private tk2dSlicedSprite skinSprite;

    /// <summary>
    /// DailyPopup에서 DailItemEntry 호출 시 세팅 메서드
    /// </summary>
    /// <param name="_index">현재 item 인덱스</param>
    /// <param name="_type">현재 item 타입</param>
    /// <param name="_value">item 갯수 및 Skin 인덱스</param>
    public void Set(int _index, DAILYITEM_TYPE _type, int _value)
    {
        // The index is zero-based: index 0 shows "1 DAY".
        dayText.text = (_index + 1) + " DAY";

        for (int i = 0; i < itemObjs.Length; i++)
        {
            itemObjs[i].SetActive(false);
        }

        // The enum value indexes itemObjs, so the array order must match DAILYITEM_TYPE.
        itemObjs[(int)_type].SetActive(true);
        // Only the entry at dailyItemIndex is left undimmed.
        blackObj.SetActive(_index != DataContainer<Root>.Data.gameData.record.dailyItemIndex);

        // Today's and future entries start with a transparent, zero-scale check mark that SetCheck
        // later animates in. Earlier entries keep their current check.
        if (_index >= DataContainer<Root>.Data.gameData.record.dailyItemIndex)
        {
            checkObj.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
            checkObj.transform.localScale = Vector3.zero;
        }

        // _value means a count for GUIDE and HINT, but an index into skinData for SKIN.
        switch (_type)
        {
            case DAILYITEM_TYPE.GUIDE:
                countText[0].text = "x" + _value;
                break;
            case DAILYITEM_TYPE.HINT:
                countText[1].text = "x" + _value;
                break;
            case DAILYITEM_TYPE.SKIN:
                skinSprite.spriteName = DataContainer<Root>.Data.skinData[_value].name;
                break;
        }
    }

    /// <summary>
    /// DailyPopup에서 오늘의 아이템 확인 시 체크 표시 및 RewardPopup 소환
    /// </summary>
    /// <param name="_type">item의 타입</param>
    /// <param name="_action">checkMarkButton의 reference</param>
    public void SetCheck(DAILYITEM_TYPE _type, Action _action)
    {
        Sequence sequence = new Sequence(new SequenceParms()
            .OnComplete(() =>
            {
                string popupString = string.Empty;

                // Any other type leaves popupString empty.
                switch (_type)
                {
                    case DAILYITEM_TYPE.GUIDE:
                        popupString = "RewardGuidePopup";
                        break;
                    case DAILYITEM_TYPE.HINT:
                        popupString = "RewardHintPopup";
                        break;
                    case DAILYITEM_TYPE.SKIN:
                        popupString = "RewardSkinPopup";
                        break;
                }

                Scene.ShowPopup("CommonPopup", popupString, (object _param) =>
                {
                    // _action is optional and runs only after the reward popup's callback fires.
                    if (_action != null)
                        _action();
                });
            }));
        // Fade-in and scale-up both start at time 0 and run 0.3 s, so the check pops in as one
        // motion.
        sequence.Insert(0f, HOTween.To(checkObj, 0.3f, new TweenParms().Prop("color", new UnityEngine.Color(1f, 1f, 1f, 1f)).Ease(EaseType.EaseInOutCubic)));
        sequence.Insert(0f, HOTween.To(checkObj.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseInOutCubic)));
        sequence.Play();
    }
}
