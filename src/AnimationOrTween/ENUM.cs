/*
 * Shared game enumerations: buff, drop item, effect, enemy, fence, game, item, lightning, message,
 * movement, payment, present, skill, ad and wave types or states, plus tween direction and
 * enable/disable conditions in the AnimationOrTween namespace. Unlisted members count up by one
 * from the previous value.
 */
using System.ComponentModel;
using UnityEngine;

public enum BUFF_TYPE
{
    BUFF_PRISONER = 0,
    BUFF_CANDY,
    BUFF_GEM,
    /// <summary>
    /// BUFF_NONE follows the three real buffs, so it takes the value 3.
    /// </summary>
    BUFF_NONE,
}

public enum DropItem_Type
{
    DROPITEM_CANDY = 0,
    DROPITEM_GEM,
}

public enum DROPITEM_STATE
{
    STATE_NONE = 0,
    STATE_DROP,
    STATE_STAY,
    STATE_MOVE,
}

public enum EFFECT_TYPE
{
    PARTICLE_WOOD = 0,
    INVINCIBLE_CLICKED = 1,
    EFFECT_COMBO = 2,
    EFFECT_BOMBITEM = 3,
    EFFECT_PASSIVE_LIT = 4,
    EFFECT_GETCURRENCY = 5,
    EFFECT_THUNDERBLOCK = 6,
}


public enum ENEMY_STATE
{
    STATE_NONE = 0,
    STATE_ATTACK,
    STATE_MOVE,
    STATE_DEAD,
    STATE_SKILL,
    STATE_LIGHTNING,
    STATE_FLY,
    STATE_BEATTACK,
    STATE_MOVE_LEFT,
    STATE_MOVE_RIGHT,
    STATE_FENCE_HITBACK,
    STATE_FENCE_HITDEAD,
}

public enum ENEMY_TYPE
{
    /// <summary>
    /// ENEMY_NONE is pinned at -1 so ENEMY_ZOMBIE_GIRL starts at 0, and the implicit members run up
    /// to ENEMY_ZOMBIE_SPRINGBROTHER at 11.
    /// </summary>
    ENEMY_NONE = -1,
    ENEMY_ZOMBIE_GIRL = 0,
    ENEMY_ZOMBIE_MINER,
    ENEMY_ZOMBIE_PRISONER,
    ENEMY_PUMPKINMAN,
    ENEMY_QUEUE,
    FIRE_BALL,
    ENEMY_ZOMBIE_BUTCHER,
    ENEMY_ZOMBIE_CANDY,
    ENEMY_ZOMBIE_GEM,
    ENEMY_ZOMBIE_DOG,
    ENEMY_ZOMBIE_GHOST,
    ENEMY_ZOMBIE_SPRINGBROTHER,
}

namespace AnimationOrTween
{
    public enum Direction
    {
        /// <summary>
        /// The signed values let a direction be used as a sign: -1 reverse, 0 toggle, 1 forward.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    public enum DisableCondition
    {
        /// <summary>
        /// Signs match Direction, so -1 pairs with Reverse and 1 with Forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}

public enum FENCE_STATE
{
    PERFECT = 0,
    GOOD,
    WEAK,
    CRASH,
    /// <summary>
    /// NONE sits after the four fence states with value 4.
    /// </summary>
    NONE,
}

public enum FENCE_TYPE
{
    FENCE_PUMPKIN = 0,
    FENCE_IRON,
    FENCE_DRAGON,
}

public enum GAME_STATES
{
    STATE_PLAYING = 0,
    STATE_PAUSE,
    STATE_WIN,
    STATE_LOSE,
}

public enum ITEM_TYPE
{
    ITEM_BOMB = 0,
    ITEM_SLOW = 1,
    ITEM_ALCHEMY = 2,
}

public enum LIGHTNING_TYPE
{
    LIGHTNING_NORMAL = 0,
    LIGHTNING_PULSE,
    LIGHTNING_STORM,
    LIGHTNING_NONE,
}

public enum MESSAGE_TYPE
{
    MESSAGE_MOVE = 0,
    MESSAGE_ATTACK = 1,
    /// <summary>
    /// Continues from the explicit MESSAGE_ATTACK = 1, so MESSAGE_BEATTACK is 2 and
    /// MESSAGE_BOMBITEM is 6.
    /// </summary>
    MESSAGE_BEATTACK,
    MESSAGE_DIE,
    MESSAGE_LIGHTNING,
    MESSAGE_FLY,
    MESSAGE_BOMBITEM,
}

//移动类型.
public enum MOVE_TYPE
{
    MOVE_LINE = 0,
    MOVE_CROSS = 1,
    MOVE_CONFUSION = 2,
}

public enum PAY_CHANNEL
{
    PC_NONE = 0,
    PC_GOOGLE = 1,
    PC_APPLE = 2,
}

public enum PRESENT_TYPE
{
    /// <summary>
    /// NONE = -1 puts GEM at 0 and SLOW_AND_DOUBLE at 8.
    /// </summary>
    NONE = -1,
    GEM,
    CANDY,
    BOMB_ITEM,
    SLOWDOWN_ITEM,
    DOUBLEHP_ITEM,
    CANDY_AND_DOUBLEHP,
    CANDY_AND_SLOWDOWN,
    CANDY_AND_BOMB,
    SLOW_AND_DOUBLE,
}

public enum SKILL_TYPE
{
    SKILL_FENCE = 0,
    SKILL_LIGHTNING = 1,
    SKILL_BUFF = 2,
}

public enum TapjoyDisplayAdSize
{
    /// <summary>
    /// The System.ComponentModel Description attribute stores each size as text, readable only
    /// through reflection.
    /// </summary>
    [Description("320x50")]
    SIZE_320X50 = 0,
    [Description("640x100")]
    SIZE_640X100,
    [Description("768x90")]
    SIZE_768X90,
}

public enum TapjoyViewType
{
    OFFERWALL = 0,
    FULL_SCREEN_AD = 1,
    VIDEO_AD = 2
}



public enum WAVE_TYPE
{
    WAVE_NORMAL = 0,
    WAVE_LAST,
    WAVE_BOSS,
}
