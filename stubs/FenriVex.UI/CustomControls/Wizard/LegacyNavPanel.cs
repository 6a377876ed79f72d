// Stand-in for the maker's wizard framework: the Back, Next, Finish, Cancel and Help buttons.
using System;
using System.Windows.Forms;

namespace Intuit.FenriVex.UI.CustomControls.Wizard
{
    public class LegacyNavPanel : System.Windows.Forms.Panel
    {
        private Wizard m_Wizard;
        private readonly System.Windows.Forms.Button m_BackButton = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Button m_NextButton = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Button m_FinishButton = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Button m_CancelButton = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Button m_HelpButton = new System.Windows.Forms.Button();

        public LegacyNavPanel()
        {
            System.Windows.Forms.FlowLayoutPanel buttons = new System.Windows.Forms.FlowLayoutPanel();
            buttons.Dock = DockStyle.Fill;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Padding = new Padding(4);
            AddButton(buttons, m_CancelButton, "Cancel", delegate { m_Wizard.Cancelled(); });
            AddButton(buttons, m_FinishButton, "Finish", delegate { m_Wizard.GotoNextStep(); });
            AddButton(buttons, m_NextButton, "Next >", delegate { m_Wizard.GotoNextStep(); });
            AddButton(buttons, m_BackButton, "< Back", delegate { m_Wizard.GotoPreviousStep(); });
            AddButton(buttons, m_HelpButton, "Help", delegate { m_Wizard.ShowHelp(); });
            Controls.Add(buttons);
        }

        internal Wizard Wizard
        {
            get { return m_Wizard; }
            set
            {
                m_Wizard = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Back needs an earlier step. Finish shows on the last step; Next shows while later steps
        /// exist, and on a first step that is the only one, whose choices may add more.
        /// </summary>
        internal void UpdateButtons()
        {
            StepPanel current = (null == m_Wizard) ? null : m_Wizard.CurrentStep;
            bool hasCurrent = null != current;
            m_BackButton.Enabled = hasCurrent && null != current.PreviousStep;
            m_NextButton.Enabled = hasCurrent && (null != current.NextStep || null == current.PreviousStep);
            m_FinishButton.Enabled = hasCurrent && null == current.NextStep;
            m_CancelButton.Enabled = null != m_Wizard;
            m_HelpButton.Enabled = null != m_Wizard;
        }

        private static void AddButton(Control parent, System.Windows.Forms.Button button, string text, EventHandler click)
        {
            button.Text = text;
            button.AutoSize = true;
            button.Enabled = false;
            button.Click += click;
            button.TabIndex = 10 - parent.Controls.Count;
            parent.Controls.Add(button);
        }
    }
}
