namespace EltaZo.Libraries.Infrastructure
{
    public enum Animation
    {
        Idle,
        Moving1,
        Moving2,
        Moving3,
        Moving4,
        Reloading1,
        Reloading2,
        Reloading3,
        Reloading4,
        Reloading5,
        Hitting,
        Dying
    }

    /// <summary>
    /// Coarse grouping of Animation; Moving covers Moving1 to Moving4, and Reloading covers
    /// Reloading1 to Reloading5.
    /// </summary>
    public enum AnimationGroup
    {
        Idle,
        Moving,
        Reloading,
        Hitting,
        Dying
    }
}
