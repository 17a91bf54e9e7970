// Stand-in for the Microsoft Surface 2.0 SDK's ink canvas, which no registry serves: a WPF
// InkCanvas whose EditingMode takes the Surface editing modes that the album uses.
namespace Microsoft.Surface.Presentation.Controls
{
    using System;
    using System.Windows.Controls;

    public enum SurfaceInkEditingMode
    {
        None,
        Ink,
        EraseByStroke
    }

    public class SurfaceInkCanvas : InkCanvas
    {
        /// <summary>
        /// Sets and reads the InkCanvas editing mode of the same name.
        /// </summary>
        public new SurfaceInkEditingMode EditingMode
        {
            get { return (SurfaceInkEditingMode)Enum.Parse(typeof(SurfaceInkEditingMode), base.EditingMode.ToString()); }
            set { base.EditingMode = (InkCanvasEditingMode)Enum.Parse(typeof(InkCanvasEditingMode), value.ToString()); }
        }
    }
}
