/*
 * Names the two game modes, normal and star, as integers.
 */
using UnityEngine;
using PathologicalGames;
using Data;
using PriveLio.Quest;

public enum GAME_MODE
{
    NORMAL = 0,
    STAR = 1
}
