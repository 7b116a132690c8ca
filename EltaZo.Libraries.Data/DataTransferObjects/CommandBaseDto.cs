/*
 * Empty common base type, so command DTOs such as BuildDto and ChatDto can travel together in one
 * List<CommandBaseDto>.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
    public class CommandBaseDto
    {
    }
}
