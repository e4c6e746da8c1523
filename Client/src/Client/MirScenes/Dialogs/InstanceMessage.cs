/*
 * The text panel of the instance finders: the selected instance's name and its info lines, as
 * many lines as fit, scrolled a line at a time by the up and down buttons. With a slider, the
 * slider shows while the text runs longer than the panel, between PosMinY and PosMaxY by how far
 * it is scrolled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Client.MirControls;

namespace Client.MirScenes.Dialogs
{
    public sealed class InstanceMessage : MirControl
    {
        public Font Font = new Font(Settings.FontName, 8F);
        public int PosMinY, PosMaxY;

        private readonly MirButton _slider;
        private readonly bool _useSlider;
        private readonly MirLabel[] _labels;
        private readonly List<string> _lines = new List<string>();
        private int _topLine;

        public InstanceMessage(MirButton upButton, MirButton downButton, MirButton slider, int lineCount, bool useSlider)
        {
            _slider = slider;
            _useSlider = useSlider;
            _labels = new MirLabel[lineCount];
            upButton.Click += (o, e) => Scroll(-1);
            downButton.Click += (o, e) => Scroll(1);
        }

        public void UpdateText(MapInstanceItem item)
        {
            _lines.Clear();
            _lines.Add(item.Name);
            _lines.AddRange(item.Info);
            _topLine = 0;
            Scroll(0);
        }

        private void Scroll(int lines)
        {
            int maxTop = _lines.Count - _labels.Length;
            _topLine = Math.Max(0, Math.Min(maxTop, _topLine + lines));
            for (int i = 0; i < _labels.Length; i++)
            {
                if (_labels[i] == null)
                    _labels[i] = new MirLabel { Parent = this, NotControl = true, AutoSize = true, Font = Font, Location = new Point(0, i * Size.Height / _labels.Length) };
                _labels[i].Text = _topLine + i < _lines.Count ? _lines[_topLine + i] : string.Empty;
            }

            if (!_useSlider) return;
            _slider.Visible = maxTop > 0;
            if (maxTop > 0) _slider.Location = new Point(_slider.Location.X, PosMinY + (PosMaxY - PosMinY) * _topLine / maxTop);
        }
    }
}
