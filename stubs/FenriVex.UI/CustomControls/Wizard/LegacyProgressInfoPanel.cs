// Stand-in for the maker's wizard framework: the side panel listing the wizard's steps.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Intuit.FenriVex.UI.CustomControls.Wizard
{
    public class LegacyProgressInfoPanel : System.Windows.Forms.Panel
    {
        private WizardBanner m_Banner;

        [Browsable(false)]
        public WizardBanner Banner
        {
            get { return m_Banner; }
            set { m_Banner = value; }
        }

        internal void ShowProgress(Wizard wizard)
        {
            if (null != m_Banner)
            {
                List<string> names = new List<string>();
                int current = -1;
                foreach (StepPanel step in wizard.Steps())
                {
                    if (step == wizard.CurrentStep)
                    {
                        current = names.Count;
                    }
                    names.Add(step.StepName);
                }
                m_Banner.ShowSteps(names, current);
            }
        }
    }

    /// <summary>
    /// Shows its text as a heading, then the names of the wizard's steps with the current one in
    /// bold.
    /// </summary>
    public class WizardBanner : Control
    {
        private List<string> m_StepNames = new List<string>();
        private int m_CurrentStepIndex = -1;

        public WizardBanner()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        internal void ShowSteps(List<string> stepNames, int currentStepIndex)
        {
            m_StepNames = stepNames;
            m_CurrentStepIndex = currentStepIndex;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int top = Padding.Top;
            int width = ClientSize.Width - Padding.Horizontal;
            using (Font heading = new Font(Font, FontStyle.Bold))
            using (Font current = new Font(Font, FontStyle.Bold))
            using (Brush text = new SolidBrush(ForeColor))
            {
                if (!string.IsNullOrEmpty(Text))
                {
                    top += DrawText(e.Graphics, Text, heading, text, top, width) + Font.Height;
                }
                for (int i = 0; i < m_StepNames.Count; i++)
                {
                    string name = (i == m_CurrentStepIndex ? "\u25B6 " : "   ") + m_StepNames[i];
                    top += DrawText(e.Graphics, name, (i == m_CurrentStepIndex) ? current : Font, text, top, width) + 4;
                }
            }
        }

        private int DrawText(Graphics graphics, string value, Font font, Brush brush, int top, int width)
        {
            RectangleF area = new RectangleF(Padding.Left, top, width, ClientSize.Height);
            graphics.DrawString(value, font, brush, area);
            return (int)System.Math.Ceiling(graphics.MeasureString(value, font, width).Height);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
