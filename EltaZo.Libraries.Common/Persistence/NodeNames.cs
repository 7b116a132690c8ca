/*
 * Child element names for each dictionary entry's key and value.
 */
namespace EltaZo.Libraries.Common.Persistence
{
    public class NodeNames
    {
        public const string Key = "Key";
        public const string Value = "Value";
    }
}
