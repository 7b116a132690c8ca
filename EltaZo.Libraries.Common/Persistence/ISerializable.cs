/*
 * One Serialize method both saves and loads, depending on the context passed in.
 */
namespace EltaZo.Libraries.Common.Persistence
{
    public interface ISerializable
    {
        void Serialize(ISerializingContext context);
    }
}
