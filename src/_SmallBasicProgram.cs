/*
 * Runs a Small Basic basketball game: it draws a court, then slides a ball back and forth along
 * the top edge until Space is pressed, and then drops the ball down the court. The key handler
 * only sets a flag, which the sweep loop in basla checks on every step. A drop landing strictly
 * between x 185 and 205 adds a score and restarts the sweep by calling basla from inside
 * topufirlat. Any other drop shows the count and ends the program.
 */
using Microsoft.SmallBasic.Library;

internal sealed class _SmallBasicProgram
{
  private static Primitive basildi;
  private static Primitive smacsayisi;
  private static Primitive top;
  private static Primitive tus;
  private static Primitive konum;
  private static Primitive i;

  internal static void _Main()
  {
    Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
    GraphicsWindow.Width = 400;
    GraphicsWindow.Height = 500;
    GraphicsWindow.BackgroundColor = "darkgreen";
    GraphicsWindow.Title = "Basketbol Oyunu";
    GraphicsWindow.CanResize = "False";
    GraphicsWindow.PenColor = "white";
    GraphicsWindow.DrawEllipse(150,190,100,100);
    GraphicsWindow.DrawLine(0,240,450,240);
    GraphicsWindow.DrawEllipse(-50,360,500,500);
    GraphicsWindow.PenColor = "red";
    
    GraphicsWindow.DrawRectangle(170,399,70,110);
    GraphicsWindow.PenColor = "red";
    GraphicsWindow.DrawRectangle(170,1,70,105);
    GraphicsWindow.PenColor = "white";
    GraphicsWindow.DrawEllipse(170,361,70,70);
    GraphicsWindow.PenColor = "white";
    GraphicsWindow.DrawEllipse(170,70,70,70);
    GraphicsWindow.PenColor = "white";
    GraphicsWindow.DrawEllipse(-50,-360,500,500);
    GraphicsWindow.PenColor = "red";
    GraphicsWindow.DrawLine(205,480,205,540);
    
    GraphicsWindow.PenColor = "red";
    GraphicsWindow.DrawEllipse(192,455,25,25);
    // basildi is 0 while the ball sweeps and 1 once Space is pressed; smacsayisi counts scoring
    // drops.
    basildi = 0;
    smacsayisi = 0;
    GraphicsWindow.PenColor = "orange";
    GraphicsWindow.BrushColor = "orange";
    top = Shapes.AddEllipse(20,20);
    Shapes.Move(top,0,0);
    GraphicsWindow.KeyDown += vur;
    // basla does not return on its own, because its outer loop never leaves the 0 to 380 range;
    // the game ends through Program.End in bitir.
    basla();
    TextWindow.PauseIfVisible();
    Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
  }

  internal static void basla()
  {
    konum = 0;
    while(konum <= 380)
    {
      // The flag is checked before each 3 ms step, so the drop starts from the ball's current x.
      if(basildi == 0)
      {
        Shapes.Move(top,konum,0);
        Program.Delay(3);
      }
      else
      {
        topufirlat();
      }
      if(konum == 380)
      {
        while(konum >= 0)
        {
          if(basildi == 0)
          {
            Shapes.Move(top,konum,0);
            Program.Delay(3);
          }
          else
          {
            topufirlat();
          }
          konum = konum - 1;
        }
      }
      // Steps the sweep right; after the sweep back, it brings konum from -1 to 0.
      konum = konum + 1;
    }
  }

  internal static void vur()
  {
    tus = GraphicsWindow.LastKey;
    // Only the flag is set here; the drop itself is driven by the loop in basla.
    if(tus == "Space")
    {
      basildi = 1;
    }
  }

  internal static void topufirlat()
  {
    i = 0;
    while(i <= 460)
    {
      Shapes.Move(top,konum,i);
      Program.Delay(3);
      i = i + 1;
    }
    // Both bounds are strict, so konum 190 scores, while 185 and 205 end the game.
    if(konum > 185 & konum < 205)
    {
      smacsayisi = smacsayisi + 1;
      Sound.PlayClick();
      basildi = 0;
      // Each score starts a new nested basla call instead of returning, so the call depth grows by
      // one per score.
      basla();
    }
    else
    {
      bitir();
    }
    
  }

  internal static void bitir()
  {
    Sound.PlayChime();
    GraphicsWindow.ShowMessage(smacsayisi,"Smaç Sayısı");
    Program.End();
  }
}
