namespace AbsoluteZero
{
  /// <summary>
  /// Specifies the format of output printed to the standard output.
  /// </summary>
  public enum OutputType
  {
    /// <summary>
    /// Produce output in Standard Algebraic notation.
    /// </summary>
    Standard,
    /// <summary>
    /// Produce output in Universal notation.
    /// </summary>
    Universal,
    /// <summary>
    /// Do not output the moves to the standard output.
    /// </summary>
    None
  }
}
