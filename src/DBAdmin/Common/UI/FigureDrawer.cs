/*
 * Draws a rectangle outline with rounded corners of diameter 8, made of four corner arcs joined
 * into one closed path. The diameter shrinks to the width or height when either is smaller, and
 * any result under 8 falls back to a plain rectangle, so only boxes at least 8 pixels in both
 * directions get rounded corners.
 */
namespace Quest.DBAdmin.Common.UI
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public static class FigureDrawer
    {
        public static void DrawRectangleRounded(Graphics g, Rectangle bounds, Pen pen)
        {
            // bounds is a value copy, so shortening it by one row does not change the caller's
            // rectangle. Example: a 20 by 8 box becomes height 7, so the diameter is 7 and it is
            // drawn as a plain rectangle.
            bounds.Height -= 1;
            int diameter = 8;
            if (bounds.Width < diameter)
            {
                diameter = bounds.Width;
            }
            if (bounds.Height < diameter)
            {
                diameter = bounds.Height;
            }
            if (diameter >= 8)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddArc(bounds.X, bounds.Y, diameter - 1, diameter - 1, -180f, 90f);
                    path.AddArc((bounds.X + bounds.Width) + 1 - diameter, bounds.Y, diameter - 1, diameter - 1, -90f, 90f);
                    path.AddArc((bounds.X + bounds.Width) + 1 - diameter, (bounds.Y + bounds.Height) + 1 - diameter, diameter - 1, diameter - 1, 0f, 90f);
                    path.AddArc(bounds.X, (bounds.Y + bounds.Height) + 1 - diameter, diameter - 1, diameter - 1, 90f, 90f);
                    path.CloseFigure();
                    g.DrawPath(pen, path);
                }
            }
            else
            {
                g.DrawRectangle(pen, bounds);
            }
        }
    }
}
