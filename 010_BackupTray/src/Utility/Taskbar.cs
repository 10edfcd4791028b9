using System.Drawing;
using System.Windows.Forms;

namespace BackupTray
{
    /// <summary>
    /// The screen edge the taskbar sits on.
    /// </summary>
    public enum TaskbarPosition
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>
    /// The taskbar of the primary screen: the edge it is docked to and its rectangle, worked out
    /// as the part of the screen outside the working area. Without a taskbar it is an empty strip
    /// along the bottom edge.
    /// </summary>
    public class Taskbar
    {
        public Taskbar()
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            Rectangle working = Screen.PrimaryScreen.WorkingArea;

            if (working.Top > bounds.Top)
            {
                Position = TaskbarPosition.Top;
                Location = bounds.Location;
                Size = new Size(bounds.Width, working.Top - bounds.Top);
            }
            else if (working.Left > bounds.Left)
            {
                Position = TaskbarPosition.Left;
                Location = bounds.Location;
                Size = new Size(working.Left - bounds.Left, bounds.Height);
            }
            else if (working.Right < bounds.Right)
            {
                Position = TaskbarPosition.Right;
                Location = new Point(working.Right, bounds.Top);
                Size = new Size(bounds.Right - working.Right, bounds.Height);
            }
            else
            {
                Position = TaskbarPosition.Bottom;
                Location = new Point(bounds.Left, working.Bottom);
                Size = new Size(bounds.Width, bounds.Bottom - working.Bottom);
            }
        }

        public TaskbarPosition Position { get; private set; }

        public Point Location { get; private set; }

        public Size Size { get; private set; }
    }
}
