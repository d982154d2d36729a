namespace AbsoluteZero
{
  /// <summary>
  /// Specifies the various attributes of chess moves that can be printed into a string
  /// </summary>
  public enum StringifyOptions
  {
    None = 0,
    /// <summary>
    /// Will print 'normal' if a condition is false. E.g. 'check' or 'normal'
    /// </summary>
    Proper = 1
  }
}
