// Stand-in for the ComponentOne C1SuperTooltip component, written for this project. It sits on
// the framework's ToolTip, drawing the text itself so Font and MaximumWidth (word wrap) apply.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
    public class C1SuperTooltip : Component
    {
        private readonly ToolTip tip = new ToolTip { OwnerDraw = true, ShowAlways = true };
        private readonly HashSet<Control> controls = new HashSet<Control>();
        private const TextFormatFlags Flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;

        public C1SuperTooltip(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
            tip.Popup += (s, e) =>
            {
                Size sz = TextRenderer.MeasureText(tip.GetToolTip(e.AssociatedControl), Font, new Size(MaximumWidth - 8, int.MaxValue), Flags);
                e.ToolTipSize = new Size(Math.Min(MaximumWidth, sz.Width + 8), sz.Height + 8);
            };
            tip.Draw += (s, e) =>
            {
                e.DrawBackground();
                e.DrawBorder();
                Rectangle r = e.Bounds;
                r.Inflate(-4, -4);
                TextRenderer.DrawText(e.Graphics, e.ToolTipText, Font, r, SystemColors.InfoText, Flags);
            };
        }

        public Font Font { get; set; } = SystemFonts.StatusFont;

        /// <summary>Widest the tip may grow, in pixels; longer lines wrap.</summary>
        public int MaximumWidth { get; set; } = 400;

        /// <summary>Shows <paramref name="text"/> while the pointer rests on the control; an empty text removes the tip.</summary>
        public void SetToolTip(Control control, string text)
        {
            controls.Add(control);
            tip.SetToolTip(control, text);
        }

        /// <summary>Hides the tip currently shown for any control given to SetToolTip.</summary>
        public void Hide()
        {
            foreach (Control c in controls)
            {
                if (!c.IsDisposed)
                {
                    tip.Hide(c);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
