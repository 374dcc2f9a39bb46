/*
 * Provides a string-keyed publish/subscribe hub whose delivery is deferred. Register and Remove
 * keep, per id, a MsgGroup holding one Msg wrapper per distinct callback. RunListener only queues
 * the id's group with its payload. The queue is drained by MyUpdate, called from Update, so
 * listeners run on a later frame in the order their messages were queued. Queued groups and
 * payloads sit in two parallel lists that must stay the same length, and MsgDefine supplies the
 * ids that senders and listeners share.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MSGCenter : BaseAllSceneSingleton<MSGCenter>
{
    /// <summary>
    /// Maps each message id to its group; a group is created by the first Register for that id and
    /// dropped by Remove once its last callback is gone.
    /// </summary>
    Dictionary<string, MsgGroup> dic = new Dictionary<string, MsgGroup>();

    /// <summary>
    /// waitForRun[i] and _paramList[i] together form one queued message, so both lists are appended
    /// and cleared together under the same two locks.
    /// </summary>
    List<MsgGroup> waitForRun = new List<MsgGroup>();
    private List<object> _paramList = new List<object>();

    public MSGCenter()
    {
    }

    /// <summary>
    /// Drains the singleton's queue once per Update, reached through GetInstance rather than this,
    /// so every message queued since the last flush is delivered here.
    /// </summary>
    public void Update()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().MyUpdate(Time.unscaledDeltaTime);
    }

    /// <summary>
    /// Adds callback under id unless an equal delegate is already there, so registering the same
    /// method on the same object twice still runs it once per message, while the same method on two
    /// objects gives two entries.
    /// </summary>
    public void Register(string id, Msg.MsgDelegate callback)
    {
        lock (dic)
        {
            MsgGroup g = ContainsId(id);
            if (g == null)
            {
                g = new MsgGroup();
                Msg msg = new Msg(callback);
                g.AddMsg(msg);
                dic.Add(id, g);
            }
            else
            {
                if (!g.ContainsMsg(callback))
                {
                    Msg msg = new Msg(callback);
                    g.AddMsg(msg);
                }
            }
        }
    }

    /// <summary>
    /// Unknown ids and callbacks that were never registered are ignored; the group leaves dic only
    /// when it ends up empty.
    /// </summary>
    public void Remove(string id, Msg.MsgDelegate callback)
    {

        lock (dic)
        {
            MsgGroup g = ContainsId(id);
            if (g != null)
            {
                if (g.ContainsMsg(callback))
                {
                    g.RemoveMsg(callback);
                }

                if (g.GroupLength() == 0)
                {
                    dic.Remove(id);
                }
            }
        }
    }

    /// <summary>
    /// 这里会把消息缓存解到下一个帧再执行.
    /// </summary>
    public void RunListener(string id, object data = null)
    {
        // Locks are taken waitForRun first and then _paramList, the same order MyUpdate uses, so
        // the two methods never wait on each other in opposite order.
        lock (waitForRun)
        {
            lock (_paramList)
            {
                // If nobody is registered for id at this moment, the message is dropped rather
                // than kept for later listeners.
                MsgGroup g = ContainsId(id);
                if (g != null)
                {
                    // The group object is queued, not the id, so callbacks added to this group
                    // before the flush also receive the message; data goes in at the same index as
                    // its group.
                    waitForRun.Add(g);
                    _paramList.Add(data);
                }
            }
        }
    }


    // 等到下一帧再执行消息.
    public void MyUpdate(float t)
    {
        lock (waitForRun)
        {
            lock (_paramList)
            {
                // Count is read on each pass, so a message queued by a listener on the same thread
                // during this loop runs in this same flush, before the lists are cleared.
                for (int i = 0; i < waitForRun.Count; i++)
                {
                    if (waitForRun[i] != null)
                    {
                        waitForRun[i].Excute(_paramList[i]);
                    }
                }
                // Both lists are cleared only after the loop, never per item, which keeps their
                // indexes aligned while listeners run.
                waitForRun.Clear();
                _paramList.Clear();
            }
        }
    }


    /// <summary>
    /// Returns the group registered for id, or null when there is none, which callers treat as
    /// having no listeners.
    /// </summary>
    MsgGroup ContainsId(string id)
    {
        if (dic.ContainsKey(id))
        {
            return dic[id];
        }
        return null;
    }

}

/// <summary>
/// Wraps one callback so that a group can store, compare and invoke it.
/// </summary>
public class Msg
{
    public delegate void MsgDelegate(object data);
    public MsgDelegate _myDelegate;

    public Msg(MsgDelegate callback)
    {
        _myDelegate = callback;
    }

    public void Excute(object data)
    {
        // Comparing Target through Equals(null) lets a destroyed Unity object count as null, so
        // callbacks whose owner has been destroyed are skipped.
        if (_myDelegate != null&&!_myDelegate.Target.Equals(null))
        {
            _myDelegate(data);
        }
    }

    /// <summary>
    /// Delegate equality matches both the method and its target object, so this finds a callback
    /// only for the same method on the same instance.
    /// </summary>
    public bool ContainsDelegate(MsgDelegate cb)
    {
        if (_myDelegate == cb)
        {
            return true;
        }

        return false;
    }
}

public class MsgDefine
{
    /// <summary>
    /// Each id's value equals its name, and these strings are the keys into MSGCenter's dictionary;
    /// a raw string with the same text reaches the same listeners.
    /// </summary>
    public const string Msg_DetecGuide = "Msg_DetecGuide";

    public const string Msg_ShowBoxEff = "Msg_ShowBoxEff";
    public const string Msg_HitPos = "Msg_HitPos";
    public const string Msg_HitResult = "Msg_HitResult";
    public const string Msg_Ready = "Msg_Ready";
    public const string Msg_Sight = "Msg_Sight";
    public const string Msg_ArrowBack = "Msg_ArrowBack";
    public const string Msg_HitOrNot = "Msg_HitOrNot";
    public const string Msg_HeroPos="Msg_HeroPos";
    public const string Msg_Retry = "Msg_Retry";
    public const string Msg_ChangeWind = "Msg_ChangeWind";
    public const string Msg_JianbaPerfect = "Msg_JianbaPerfect";
    public const string Msg_EnableJianbaMove = "Msg_EnableJianbaMove";
    public const string Msg_ChangeHero = "Msg_ChangeHero";
    public const string Msg_CompleteMission = "Msg_CompleteMission";
    public const string Msg_GetMission = "Msg_GetMission";
    /// <summary>
    /// 箭矢发生变化的时候.
    /// </summary>
    public const string Msg_ChangeArrow = "Msg_ChangeArrow";
    public const string Msg_LoadDone = "Msg_LoadDone";
    public const string Msg_GoTo = "Msg_GoTo";
    public const string Msg_MapClick = "Msg_MapClick";
    public const string Msg_ShowStageSelect = "Msg_ShowStageSelect";
    public const string Msg_ClickStageButton = "Msg_ClickStageButton";
    public const string Msg_StartGame = "Msg_StartGame";
    public const string Msg_CoinUpdate = "Msg_CoinUpdate";
    public const string Msg_ChangeMap = "Msg_ChangeMap";
    /// 是否屏蔽点击
    public const string Msg_EnableBlank = "Msg_EnableBlank";
    public const string Msg_EnableBuff = "Msg_EnableBuff";
    public const string Msg_StartAnim = "Msg_StartAnim";
    public const string Msg_TaskComplte = "Msg_TaskComplte";
    public const string Msg_ArrowNum = "Msg_ArrowNum";
    public const string Msg_IncreaseArrowNum = "Msg_IncreaseArrowNum";
    public const string Msg_DecreaseArrowNum = "Msg_DecreaseArrowNum";
    public const string Msg_HitNum = "Msg_HitNum";
    public const string Msg_BullNum = "Msg_BullNum";
    public const string Msg_Tips = "Msg_Tips";
    public const string Msg_EnableCircle = "Msg_EnableCircle";
    public const string Msg_ShopChangeTab = "Msg_ShopChangeTab";
    /// <summary>
    /// 游戏界面刷新.
    /// </summary>
    public const string Msg_GameUIRefresh = "Msg_GameUIRefresh";
    public const string Msg_GiftBoxRefresh = "Msg_GiftBoxRefresh";

    public const string Msg_ShowWin = "Msg_ShowWin";
    public const string Msg_WinAnim = "Msg_WinAnim";
    public const string Msg_ShowLose = "Msg_ShowLose";

    public const string Msg_ShowRate = "Msg_ShowRate";
    public const string Msg_ShowRevive = "Msg_ShowRevive";
    public const string Msg_VideoSuccess = "Msg_VideoSuccess";
    public const string Msg_ContinueGame = "Msg_ContinueGame";
    //移除引导.
    public const string Msg_RemoveGuide = "Msg_RemoveGuide";
    /// <summary>
    /// SoundManager listens on PLAY_EFFECT and PLAY_BGM and casts the payload to MicData, reading
    /// its path and loop flag.
    /// </summary>
    public const string PLAY_EFFECT = "PLAY_EFFECT";

    public const string PLAY_BGM = "PLAY_BGM";

    public const string Msg_KeyBack = "Msg_KeyBack";
    public const string Msg_CombineHero = "Msg_CombineHero";
    public const string Msg_SelectLevel = "Msg_SelectLevel";
    //攻击1 拉开.
    public const string Msg_LaikaiBegin = "Msg_LaikaiBegin";
    public const string Msg_DidLaikai = "Msg_DidLaikai";
    public const string Msg_DidShoot = "Msg_DidShoot";
    //攻击2  拉钩.
    public const string Msg_DagongBegin = "Msg_DagongBegin";
    public const string Msg_DidDagong = "Msg_DidDagong";
    public const string Msg_LaGong = "Msg_LaGong";
    public const string Msg_Shoot = "Msg_Shoot";

    public const string Msg_BackToDagong = "Msg_BackToDagong";
    //相机回归后. 搭弓状态.
    public const string Msg_CameReturn = "Msg_CameReturn";
    public const string Msg_SendHitPos = "Msg_SendHitPos";
    //金币不足 同一弹出对话框.
    public const string Msg_PopCoinNotEnough = "Msg_PopCoinNotEnough";
    //改变游戏控制方式.
    public const string Msg_ChangeContrl = "Msg_ChangeContrl";
    public const string Msg_PaySuccess = "Msg_PaySuccess";
    public const string Msg_PayFaild = "Msg_PayFaild";
    public const string Msg_ChangeLevel = "Msg_ChangeLevel";

}

/// <summary>
/// Holds all callbacks for one id and invokes them in registration order.
/// </summary>
public class MsgGroup
{
    List<Msg> Msgs = new List<Msg>();

    public void Excute(object data)
    {
        // Dead entries are collected here and removed after the foreach, because removing from
        // Msgs while enumerating it would throw.
        List<Msg> removeMsgs = new List<Msg>();
        lock (Msgs)
        {
            foreach (var msg in Msgs)
            {
                // An entry counts as dead when it is null, has no delegate, or its target is a
                // destroyed Unity object; live entries all get the same payload.
                if (msg != null && msg._myDelegate != null && !msg._myDelegate.Target.Equals(null))
                {
                    msg.Excute(data);
                }
                else //如果回调为空的话，把他备起来后面删掉.
                {
                    removeMsgs.Add(msg);
                }
            }
            foreach (var item in removeMsgs)
            {
                //执行完之后删掉，防止内存泄漏.
                RemoveMsg(item);
            }
            removeMsgs.Clear();
        }
    }

    public void AddMsg(Msg msg)
    {
        lock (Msgs)
        {
            Msgs.Add(msg);
        }

    }

    public void RemoveMsg(Msg msg)
    {
        lock (Msgs)
        {
            Msgs.Remove(msg);
        }
    }

    /// <summary>
    /// Removes the last entry matching callback; with no match temp stays null, and Remove(null)
    /// leaves the list unchanged.
    /// </summary>
    public void RemoveMsg(Msg.MsgDelegate callback)
    {
        lock (Msgs)
        {
            Msg temp = null;
            foreach (var item in Msgs)
            {
                if (item.ContainsDelegate(callback))
                {
                    temp = item;
                }
            }
            Msgs.Remove(temp);

        }
    }

    /// <summary>
    /// A linear scan that Register uses to keep one entry per distinct callback.
    /// </summary>
    public bool ContainsMsg(Msg.MsgDelegate callback)
    {
        foreach (var item in Msgs)
        {
            if (item.ContainsDelegate(callback))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Remove checks this for zero to decide when to drop the whole group.
    /// </summary>
    public int GroupLength()
    {
        return Msgs.Count;
    }
}
