/*
 * Holds audio clip names as public static strings for skill, item, battle, panel and UI events, so
 * a sound is chosen by field rather than by a literal name. The fields are not readonly, so any
 * code can reassign one at runtime and every later reader gets the new name. Several fields share
 * one clip name, such as skill_Rush and skill_Blink, or panel_PopOut and panel_PopIn, and
 * reassigning one of a pair leaves the other unchanged.
 */
using UnityEngine;

public class AudioDefine
{
    //技能——警告
    public static string skill_Warn = "warn";
    //技能——准备
    public static string skill_Prepare = "skill_attack04";
    //获得技能——护盾
    public static string skill_Shield = "sheld03";
    //获得技能——护盾-雷电
    public static string skill_ShieldLei = "sheld02";
    //技能——超人
    public static string skill_Super = "skill_giant";
    //获得技能——护盾 破碎，不消失
    public static string skill_ShieldBroke = "sheldDes";
    //获得道具
    public static string get_Tool = "getTool";
    //技能——横冲直撞
    public static string skill_Rush = "rush";
    //技能——闪现
    public static string skill_Blink = "rush";
    //物品——全体炸弹
    public static string item_Boom = "battle_boom03";
    //获得金币
    public static string get_Coin = "battle_gold";
    //弹出大竹竿
    public static string bamboo_Out = "block_attack02";
    //大竹竿横扫
    public static string bamboo_Shoot = "block_attack02";
    //杀死水果
    public static string kill_Fruit = "battle_fruit";
    //杀死食物
    public static string kill_Sushi = "battle_sushi";

    //界面-胜利
    public static string panel_Win = "ui_reward01";
    //背景音乐-胜利
    public static string bgm_Win = "battleWin";
    //背景音乐-失败
    public static string bgm_Lose = "battleLose";
    //界面-复活
    public static string panel_Revive = "lose";
    //界面-弹出
    public static string panel_PopOut = "ui_out001";
    //界面-弹入
    public static string panel_PopIn = "ui_out001";
    //按钮点击
    public static string btn_Normal = "ui_click003";


    public static string ui_GetHeart = "ui_getheart";

    public static string ui_GetGold = "ui_getgold";

    public static string ui_bgShop = "bgShop";

    public static string ui_levelUp = "ui_levelUp";

    /// <summary>
    /// ui_Star holds the same clip name as panel_Win, so the star and the win panel sound alike
    /// until one of the two is reassigned.
    /// </summary>
    public static string ui_Star = "ui_reward01";

    public static string ui_Card = "ui_card";

    public static string ui_Dajiang = "ui_dajiang";

    public static string ui_fight001 = "ui_fight001";

    public static string ui_fight002 = "ui_fight002";
}
