/// <summary>
/// Entry point that hands control straight to the generated program's _Main.
/// </summary>
internal static class Start
{
  private static void Main()
  {
    _SmallBasicProgram._Main();
  }
}
