// Stand-in for the Small Basic library, with Windows Forms; sounds go to standard output.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
  public delegate void SmallBasicCallback();

  public struct Primitive
  {
    private object value;

    public static implicit operator Primitive(string text) => new Primitive { value = text };
    public static implicit operator Primitive(int number) => new Primitive { value = number };
    public static implicit operator string(Primitive primitive) => Convert.ToString(primitive.value);
    /// <summary>
    /// A text that is not a number makes Convert.ToInt32 throw here, whereas Small Basic treats
    /// such a value as 0.
    /// </summary>
    public static implicit operator int(Primitive primitive) => Convert.ToInt32(primitive.value);
  }

  public static class GraphicsWindow
  {
    public static Primitive Width, Height, BackgroundColor, Title, CanResize, PenColor, BrushColor, LastKey;
    private static Form form;

    public static event SmallBasicCallback KeyDown;

    public static void DrawEllipse(Primitive x, Primitive y, Primitive width, Primitive height) =>
      Draw((graphics, pen) => graphics.DrawEllipse(pen, x, y, width, height));

    public static void DrawRectangle(Primitive x, Primitive y, Primitive width, Primitive height) =>
      Draw((graphics, pen) => graphics.DrawRectangle(pen, x, y, width, height));

    public static void DrawLine(Primitive x1, Primitive y1, Primitive x2, Primitive y2) =>
      Draw((graphics, pen) => graphics.DrawLine(pen, x1, y1, x2, y2));

    public static void ShowMessage(Primitive text, Primitive title) => Run(() => MessageBox.Show(text, title));

    internal static void Draw(Action<Graphics, Pen> drawing)
    {
      Pen pen = new Pen(Color.FromName(PenColor));
      Run(() => form.Paint += (sender, e) => drawing(e.Graphics, pen));
    }

    internal static void Run(Action action)
    {
      if(form == null)
      {
        form = new Form();
        // The size, colour, title and resize setting are read only when the window is first
        // created, so later changes to these fields have no effect, unlike Small Basic, which
        // applies them at once.
        form.ClientSize = new Size(Width, Height);
        form.BackColor = Color.FromName(BackgroundColor);
        form.Text = Title;
        form.FormBorderStyle = CanResize == "False" ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable;
        form.KeyDown += (sender, e) =>
        {
          LastKey = e.KeyCode.ToString();
          KeyDown?.Invoke();
        };
        new Thread(() =>
        {
          Application.Run(form);
          Environment.Exit(0);
        }).Start();
        SpinWait.SpinUntil(() => form.InvokeRequired);
      }
      form.Invoke(action + form.Refresh);
    }
  }

  public static class Shapes
  {
    private static Dictionary<string, Point> shapes = new Dictionary<string, Point>();

    public static Primitive AddEllipse(Primitive width, Primitive height)
    {
      string name = "Ellipse" + (shapes.Count + 1);
      SolidBrush brush = new SolidBrush(Color.FromName(GraphicsWindow.BrushColor));
      Move(name, 0, 0);
      GraphicsWindow.Draw((graphics, pen) => graphics.FillEllipse(brush, shapes[name].X, shapes[name].Y, width, height));
      return name;
    }

    public static void Move(Primitive shapeName, Primitive x, Primitive y) =>
      GraphicsWindow.Run(() => shapes[shapeName] = new Point(x, y));
  }

  public static class Program
  {
    public static void Delay(Primitive milliseconds) => Thread.Sleep(milliseconds);
    public static void End() => Environment.Exit(0);
  }

  public static class Sound
  {
    public static void PlayClick() => Console.WriteLine("Click");
    public static void PlayChime() => Console.WriteLine("Chime");
  }

  public static class TextWindow
  {
    /// <summary>
    /// Empty in this stub, so it never waits, unlike Small Basic, which pauses for a key when the
    /// text window is shown.
    /// </summary>
    public static void PauseIfVisible()
    {
    }
  }
}

namespace Microsoft.SmallBasic.Library.Internal
{
  public static class SmallBasicApplication
  {
    public static void BeginProgram()
    {
    }

    public static void EndProgram()
    {
    }
  }
}
