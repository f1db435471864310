// Stand-in for SignaturePad.Forms: the canvas that holds the strokes. With no touch input here,
// a stroke is handed in whole by AddStroke, which raises StrokeCompleted as a finished stroke does.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public class SignaturePadCanvasView : View
    {
        private readonly List<Point[]> _strokes = new List<Point[]>();

        public event EventHandler StrokeCompleted;

        public IReadOnlyList<Point[]> Strokes => _strokes;

        public void AddStroke(IEnumerable<Point> points)
        {
            var stroke = points?.ToArray() ?? throw new ArgumentNullException(nameof(points));
            if (stroke.Length == 0)
            {
                return;
            }

            _strokes.Add(stroke);
            StrokeCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            _strokes.Clear();
        }
    }
}
