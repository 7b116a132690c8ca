namespace EltaZo.Libraries.Infrastructure
{
    public enum Animation
    {
        Neutral,
        NormalUp,
        NormalDown,
        NormalRight,
        NormalLeft,
        AttackUp,
        AttackDown,
        AttackRight,
        AttackLeft,
        Attack,
        Charge,
        Die,
        WheelRoll,
        MeleeAttackTarget,
        RangedAttackTarget,
        MeleeAttackLeft,
        MeleeAttackRight,
        MeleeAttackTop
    }

    /// <summary>
    /// Coarse grouping of Animation; Normal covers NormalUp to NormalLeft, and Attack covers
    /// AttackUp to Attack.
    /// </summary>
    public enum AnimationGroup
    {
        Neutrual,
        Normal,
        Attack,
        Charge,
        Die,
        SwordFighter,
        Spear
    }
}
