/*
 * XML attribute names the saver writes for object ids and runtime type names.
 */
namespace EltaZo.Libraries.Common.Persistence
{
    public class AttributeNames
    {
        public const string ObjectReference = "Ref";
        public const string Type = "Type";
    }
}
