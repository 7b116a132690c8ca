/*
 * Plain minimum and maximum bounds for hill count, height and width, with no logic of its own.
 */
namespace EltaZo.Libraries.Data;

public class TerrainParameters
{
  public int HillsCountMin { get; set; }

  public int HillsCountMax { get; set; }

  public int HillsHeightMin { get; set; }

  public int HillsHeightMax { get; set; }

  public int HillsWidthMin { get; set; }

  public int HillsWidthMax { get; set; }
}
