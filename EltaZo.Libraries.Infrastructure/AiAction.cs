/*
 * Enumerates the actions an AI step can choose, from Nothing through retraining, building and
 * developing. Values are numbered by position from zero, so inserting or reordering members
 * changes every later number.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public enum AiAction
    {
        Nothing,
        RetrainVillager,
        RetrainUnitOffensive,
        RetrainUnitOffensiveCheap,
        RetrainUnitOffensiveFree,
        RetrainUnitDeffensive,
        BuildSpawnFlag,
        BuildStoragePit,
        BuildDefense,
        BuildWater,
        DevelopLongBow,
        DevelopFletching,
        DevelopGeology,
        DevelopHalberd,
        DevelopPlummet,
        DevelopMortar
    }
}
