/*
 * Plays one round of the program from start to finish. The program's Main runs on its own thread
 * while the test reads the program's private static fields through reflection and sends key
 * presses to its window with xdotool. Each step waits for the fields to reach a given state before
 * it acts, so the key presses follow the program's own timing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.SmallBasic.Library;
using Xunit;

public class GameTests
{
  private static Primitive Field(string name) =>
    (Primitive)typeof(_SmallBasicProgram).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

  /// <summary>
  /// SpinUntil returns false after 20000 ms without success, which fails the assertion rather than
  /// hanging the test.
  /// </summary>
  private static void WaitUntil(Func<bool> condition) => Assert.True(SpinWait.SpinUntil(condition, 20000));

  private static string Xdotool(string arguments)
  {
    // Each argument string starts with a window-title pattern, and xdotool chains the command that
    // follows onto the windows it finds.
    ProcessStartInfo start = new ProcessStartInfo("xdotool", "search --name " + arguments);
    start.UseShellExecute = false;
    start.RedirectStandardOutput = true;
    return Process.Start(start).StandardOutput.ReadToEnd();
  }

  [Fact]
  public void PlaysOneGame()
  {
    StringWriter output = new StringWriter();
    Console.SetOut(output);
    new Thread(_SmallBasicProgram._Main).Start();
    WaitUntil(() => Field("konum") > 350);
    Assert.Contains("400x500", Xdotool("\"^Basketbol Oyunu$\" getwindowgeometry"));
    Xdotool("Basketbol windowfocus key a");
    WaitUntil(() => Field("tus") == "A" & Field("basildi") == 0);
    WaitUntil(() => Field("konum") < 100);
    WaitUntil(() => Field("konum") >= 187);
    Xdotool("Basketbol windowfocus key space");
    WaitUntil(() => Field("smacsayisi") == 1 & Field("basildi") == 0 & Field("konum") > 300);
    Xdotool("Basketbol windowfocus key space");
    // The output check needs exactly one click and then one chime, each followed by a line feed.
    WaitUntil(() => Xdotool("^Sma") != "" & output.ToString() == "Click\nChime\n");
  }
}
