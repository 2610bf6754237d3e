namespace Ixtador.Slope.Reinforcement
{
  /// <summary>
  /// Distribution of the force across the grid
  /// </summary>
  public enum IntegrationOption
  {
    /// <summary>
    /// The labels are display names; Point is shown as "Concentrated" and Average as "Distributed".
    /// </summary>
    [Label("Concentrated")]
    Point = 0,
    [Label("Distributed")]
    Average = 1
  }
}
