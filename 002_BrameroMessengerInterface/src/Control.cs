/*
 * Holds one control's saved layout: its label, visibility, width and position.
 */
namespace Bramero.Messenger.Interface
{
    public class Control
    {
        public string Name;
        public string Label;
        public bool Visible;
        public int Width;
        public int Top;
        public int Left;

    }
}
