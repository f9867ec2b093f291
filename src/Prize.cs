/*
 * Serializable pairing of a prize sprite with the kind that decides its reward.
 */
using System;
using UnityEngine;

[Serializable]
public class Prize
{
    public Sprite image;
    public PrizeType kind;
    public enum PrizeType
    { coins, plus_speed, plus_flame, plus_bomb, tnt, detonator, shield }
}
