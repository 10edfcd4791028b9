using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;


namespace UserControls.Utility
{
    /// <summary>
    /// Imports Existing Graphics Object and adds few overloaded methods to extend its functionality
    /// </summary>
    public static class GraphicsExtension
    {
        /// <summary>
        /// Generates a GraphicsPath as per the given Rectangle Structure and Corner Radius and returns the same
        /// </summary>
        /// <param name="graphics">A Graphic Class</param>
        /// <param name="rectangle">A Rectangle Structure</param>
        /// <param name="radius">A CornerRadius Structure to indicate the corner radius for each corner individually</param>
        /// <returns>An Object of GraphicsPath Class</returns>
        private static GraphicsPath GenerateRoundedRectangle(this Graphics graphics, RectangleF rectangle, UserControls.Utility.CornerRadius radius)
        {
            

            // Builds the path clockwise from the top-left. A corner's arc box is twice its radius,
            // e.g. radius 5 gives a 10x10 arc.
            GraphicsPath path = new GraphicsPath();
            float R;
            // An arc box wider or higher than the shorter side throws; a radius of half that side
            // still fits, and zero never throws.
            if (radius.TopLeft * 2 > Math.Min(rectangle.Width, rectangle.Height) || radius.TopRight * 2 > Math.Min(rectangle.Width, rectangle.Height) || radius.BottomRight * 2 > Math.Min(rectangle.Width, rectangle.Height) || radius.BottomLeft * 2 > Math.Min(rectangle.Width, rectangle.Height))
            {
                throw new Exception("Corner radius shouldnot be greater than height or width of the control");
            }
            
            // A zero radius adds a line instead of an arc so the figure still passes through that
            // corner; GraphicsPath joins consecutive segments with straight lines, forming the
            // square corner.
            if (radius.TopLeft > 0)
            {
                R = radius.TopLeft * 2;
                RectangleF rect = new RectangleF(rectangle.Location, new SizeF(R, R));
                path.AddArc(rect, 180, 90);
            }
            else
            {
                path.AddLine(rectangle.Location, rectangle.Location);
            }

            if (radius.TopRight > 0)
            {
                R = radius.TopRight * 2;
                RectangleF rect = new RectangleF(new PointF(rectangle.Right - R, rectangle.Top), new SizeF(R, R));
                path.AddArc(rect, 270, 90);
            }
            else
            {
                path.AddLine(new PointF(rectangle.Right, rectangle.Top), new PointF(rectangle.Right, rectangle.Top));
            }


            if (radius.BottomRight > 0)
            {
                R = radius.BottomRight * 2;
                RectangleF rect = new RectangleF(new PointF(rectangle.Right - R, rectangle.Bottom - R), new SizeF(R, R));
                path.AddArc(rect, 0, 90);
            }
            else
            {
                path.AddLine(new PointF(rectangle.Right, rectangle.Bottom), new PointF(rectangle.Right, rectangle.Bottom));
            }

            if (radius.BottomLeft > 0)
            {
                R = radius.BottomLeft * 2;
                RectangleF rect = new RectangleF(new PointF(rectangle.Left, rectangle.Bottom - R), new SizeF(R, R));
                path.AddArc(rect, 90, 90);
            }
            else
            {
                path.AddLine(new PointF(rectangle.Left, rectangle.Bottom), new PointF(rectangle.Left, rectangle.Bottom));
            }
            // Joins the last point back to the first, supplying the left edge when the bottom-left
            // corner is rounded.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Generates a GraphicsPath structure in the shape of either a square with rounded corners / an ellipse for the smallest side / a combination.
        /// </summary>
        /// <param name="graphics">A Graphic Class</param>
        /// <param name="baseRect">A rectangle structure</param>
        /// <returns>An Object of GraphicsPath Class</returns>
        private static GraphicsPath GenerateCapsule(this Graphics graphics, RectangleF baseRect)
        {
            
            // The shorter side becomes the diameter of the two end caps, whose open ends
            // GraphicsPath joins with straight sides; equal sides give a circle. E.g. 100x20 gives
            // 20x20 arcs at x = 0 and x = 80.
            float diameter;
            RectangleF arc;
            GraphicsPath path = new GraphicsPath();

            try
            {
                if (baseRect.Width > baseRect.Height)
                {
                    // return Horizontal Capsule
                    diameter = baseRect.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    // Sweeps 180 degrees from 90 to cover the left half; the second arc covers the
                    // right half from 270.
                    path.AddArc(arc, 90, 180);
                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    // return Vertical Capsule
                    diameter = baseRect.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 180, 180);
                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                }
                else
                {
                    // return Circle
                   path.AddEllipse(baseRect);
                }
            }
            catch
            {
                // Any failure while building the capsule falls back to an ellipse over the same
                // rectangle.
                path.AddEllipse(baseRect);
            }
            finally
            {
                // Runs on every path, so the returned figure is always closed.
                path.CloseFigure();
            }
            return path;
        }

        /// <summary>
        /// Draws Rounded Rectangle Path
        /// </summary>
        /// <param name="graphics">A Graphic Class</param>
        /// <param name="pen">Border Color, Width and other attributes to be used to draw border</param>
        /// <param name="x">X co-ordinate</param>
        /// <param name="y">Y co-ordinate</param>
        /// <param name="width">Width in pixels</param>
        /// <param name="height">Height in pixels</param>
        /// <param name="radius">A CornerRadius Structure to indicate the corner radius for each corner individually</param>
        public static void DrawRoundedRectangle(this Graphics graphics, Pen pen, float x, float y, float width, float height, UserControls.Utility.CornerRadius radius)
        {
            // An invalid radius throws from GenerateRoundedRectangle and reaches the caller.
            RectangleF rect = new RectangleF(x, y, width, height);
            GraphicsPath path = GenerateRoundedRectangle(graphics, rect, radius);
            // Saves the caller's smoothing mode and restores it after drawing, so anti-aliasing
            // does not carry into later drawing.
            SmoothingMode sim = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.DrawPath(pen, path);
            graphics.SmoothingMode = sim;
        }

        /// <summary>
        /// Draws Rounded Rectangle Path
        /// </summary>
        /// <param name="graphics">A Graphic Class</param>
        /// <param name="pen">Border Color, Width and other attributes to be used to draw border</param>
        /// <param name="x">X co-ordinate</param>
        /// <param name="y">Y co-ordinate</param>
        /// <param name="width">Width in pixels</param>
        /// <param name="height">Height in pixels</param>
        /// <param name="radius">A CornerRadius Structure to indicate the corner radius for each corner individually</param>
        public static void DrawRoundedRectangle(this Graphics graphics, Pen pen, int x, int y, int width, int height, UserControls.Utility.CornerRadius radius)
        {
            graphics.DrawRoundedRectangle(pen, Convert.ToSingle(x), Convert.ToSingle(y), Convert.ToSingle(width), Convert.ToSingle(height), radius);
        }

        /// <summary>
        /// Fills Rounded Rectangle Path
        /// </summary>
        /// <param name="graphics">A Graphic Class</param>
        /// <param name="brush">Specifies the brush to be used to fill the path</param>
        /// <param name="x">X co-ordinate</param>
        /// <param name="y">Y co-ordinate</param>
        /// <param name="width">Width in pixels</param>
        /// <param name="height">Height in pixels</param>
        /// <param name="location">Point structure to represent location of the path</param>
        /// <param name="radius">A CornerRadius Structure to indicate the corner radius for each corner individually</param>
        private static void FillRoundedRectangle(this Graphics graphics, Brush brush, float x, float y, float width, float height, Point location, UserControls.Utility.CornerRadius radius)
        {
            RectangleF rect = new RectangleF(x, y, width, height);
            // Location replaces x and y, so only width and height are taken from those arguments.
            rect.Location = location;
            GraphicsPath path = GenerateRoundedRectangle(graphics, rect, radius);
            SmoothingMode sim = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.FillPath(brush, path);
            graphics.SmoothingMode = sim;
        }

        /// <summary>
        /// Fills Rounded Rectangle Path
        /// </summary>
        /// <param name="graphics">A Graphic Class</param>
        /// <param name="brush">Specifies the brush to be used to fill the path</param>
        /// <param name="x">X co-ordinate</param>
        /// <param name="y">Y co-ordinate</param>
        /// <param name="width">Width in pixels</param>
        /// <param name="height">Height in pixels</param>
        /// <param name="location">Point structure to represent location of the path</param>
        /// <param name="radius">A CornerRadius Structure to indicate the corner radius for each corner individually</param>
        public static void FillRoundedRectangle(this Graphics graphics, Brush brush, int x, int y, int width, int height, Point location, UserControls.Utility.CornerRadius radius)
        {
            FillRoundedRectangle(graphics, brush, Convert.ToSingle(x), Convert.ToSingle(y), Convert.ToSingle(width), Convert.ToSingle(height), location, radius);
        }
        
        /// <summary>
        /// Fills Rounded Rectangle Path
        /// </summary>
        /// <param name="graphics">A Graphic Class</param>
        /// <param name="brush">Specifies the brush to be used to fill the path</param>
        /// <param name="bounds">Size of the rectangle</param>
        /// <param name="location">Point structure to represent location of the path</param>
        /// <param name="radius">A CornerRadius Structure to indicate the corner radius for each corner individually</param>
        public static void FillRoundedRectangle(this Graphics graphics, Brush brush, Rectangle bounds, Point location, UserControls.Utility.CornerRadius radius)
        {
            // The caller's Graphics stays in AntiAlias after return, because the inner call saves
            // and restores the value set here. The bounds position is ignored; only its size is
            // used, placed at location.
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            FillRoundedRectangle(graphics, brush, Convert.ToSingle(0), Convert.ToSingle(0), Convert.ToSingle(bounds.Width), Convert.ToSingle(bounds.Height), location, radius);
        }
    }
}
