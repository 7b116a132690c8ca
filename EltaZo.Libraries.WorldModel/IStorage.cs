namespace EltaZo.Libraries.WorldModel
{
	/// <summary>
	/// Marks an item that stores goods, such as a storage cart or a storage pit.
	/// </summary>
	public interface IStorage
	{
	}
}
