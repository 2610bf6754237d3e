/*
 * A closed set of parameters: the private constructor leaves these static fields as the only
 * instances, so two values are equal by reference exactly when they are the same field, and ID
 * gives the number passed to the interop.
 */
namespace Ixtador
{
  /// <summary>
  /// A parameter of the solver's data tables, identified to the interop by its ID.
  /// </summary>
  public sealed class DataParamType
  {
    public static readonly DataParamType eCommonNodeNum = new DataParamType(1);
    public static readonly DataParamType eCommonGaussPointNum = new DataParamType(2);
    public static readonly DataParamType eCommonElemNum = new DataParamType(3);
    public static readonly DataParamType eCommonElemNodeNum = new DataParamType(4);
    /// <summary>
    /// The IDs run 1–4, 10–12 and 20–22, and no two members share one.
    /// </summary>
    public static readonly DataParamType eXCoord = new DataParamType(10);
    public static readonly DataParamType eYCoord = new DataParamType(11);
    public static readonly DataParamType eZCoord = new DataParamType(12);
    public static readonly DataParamType eYGroundSurface = new DataParamType(20);
    public static readonly DataParamType eUnitWeight = new DataParamType(21);
    public static readonly DataParamType eSliceMidHeight = new DataParamType(22);

    private DataParamType(uint id)
    {
      ID = id;
    }

    public uint ID { get; }
  }
}
