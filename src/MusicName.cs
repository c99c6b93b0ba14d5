/*
 * Ten MusicName identifiers, numbered 0 to 9 in declaration order.
 */
using UnityEngine;

public enum MusicName
{ 
    获取物品音效,
    界面音乐循环,
    拉扯循环音效,
    失败音效,
    通关音效,
    吐丝音效,
    游戏背景循环,
    蛛丝绷断音效,
    结束背景循环,
    三秒进度条,
}
