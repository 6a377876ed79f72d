// Stand-in for the maker's wizard framework: a chain of steps with a shared data cache.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Intuit.FenriVex.UI.CustomControls.Wizard
{
    public class Wizard : UserControl
    {
        private StepPanel m_FirstStep;
        private StepPanel m_CurrentStep;
        private LegacyProgressInfoPanel m_InformationPanel;
        private LegacyNavPanel m_NavigationPanel;
        private string m_HelpAccessPointId = string.Empty;
        private readonly Dictionary<object, object> m_Data = new Dictionary<object, object>();

        /// <summary>
        /// Values the steps share, by key.
        /// </summary>
        [Browsable(false)]
        public Dictionary<object, object> Data
        {
            get { return m_Data; }
        }

        [Browsable(false)]
        public StepPanel FirstStep
        {
            get { return m_FirstStep; }
            set
            {
                m_FirstStep = value;
                if (null != value)
                {
                    Attach(value);
                }
                StepsChanged();
            }
        }

        /// <summary>
        /// The step shown. Setting it shows the step and fills it; setting null, as moving on from
        /// the last step does, finishes the wizard.
        /// </summary>
        [Browsable(false)]
        public StepPanel CurrentStep
        {
            get { return m_CurrentStep; }
            set
            {
                if (null == value)
                {
                    Finished();
                    return;
                }
                Attach(value);
                if (null != m_CurrentStep && m_CurrentStep != value)
                {
                    m_CurrentStep.Visible = false;
                }
                m_CurrentStep = value;
                value.Visible = true;
                value.BringToFront();
                value.ShowContent();
                StepsChanged();
            }
        }

        /// <summary>
        /// The step after the current one, or null on the last step.
        /// </summary>
        [Browsable(false)]
        public StepPanel NextStep
        {
            get { return (null == m_CurrentStep) ? null : m_CurrentStep.NextStep; }
        }

        public string HelpAccessPointId
        {
            get { return m_HelpAccessPointId; }
            set { m_HelpAccessPointId = value; }
        }

        [Browsable(false)]
        public LegacyProgressInfoPanel InformationPanel
        {
            get { return m_InformationPanel; }
            set
            {
                m_InformationPanel = value;
                StepsChanged();
            }
        }

        [Browsable(false)]
        public LegacyNavPanel NavigationPanel
        {
            get { return m_NavigationPanel; }
            set
            {
                m_NavigationPanel = value;
                if (null != value)
                {
                    value.Wizard = this;
                }
                StepsChanged();
            }
        }

        public void AddStep(StepPanel step)
        {
            if (null == m_FirstStep)
            {
                FirstStep = step;
                return;
            }
            StepPanel last = m_FirstStep;
            while (null != last.NextStep)
            {
                last = last.NextStep;
            }
            InsertStepAfter(last, step);
        }

        public void InsertStepAfter(StepPanel previous, StepPanel step)
        {
            step.PreviousStep = previous;
            step.NextStep = previous.NextStep;
            if (null != previous.NextStep)
            {
                previous.NextStep.PreviousStep = step;
            }
            previous.NextStep = step;
            Attach(step);
            StepsChanged();
        }

        /// <summary>
        /// Takes the step out of the chain. The removed step keeps its own links, so a walk along
        /// the chain can go on from it.
        /// </summary>
        public void RemoveStep(StepPanel step)
        {
            if (null != step.PreviousStep && step.PreviousStep.NextStep == step)
            {
                step.PreviousStep.NextStep = step.NextStep;
            }
            if (null != step.NextStep && step.NextStep.PreviousStep == step)
            {
                step.NextStep.PreviousStep = step.PreviousStep;
            }
            if (m_FirstStep == step)
            {
                m_FirstStep = step.NextStep;
            }
            if (m_CurrentStep == step)
            {
                m_CurrentStep = null;
                if (null != step.PreviousStep)
                {
                    CurrentStep = step.PreviousStep;
                }
            }
            step.StepNameChanged -= Step_StepNameChanged;
            Controls.Remove(step);
            StepsChanged();
        }

        public void GotoStep(StepPanel step)
        {
            CurrentStep = step;
        }

        /// <summary>
        /// Validates the current step, then moves to the next one, or finishes on the last.
        /// </summary>
        public virtual void GotoNextStep()
        {
            string message;
            Control invalidControl;
            if (m_CurrentStep.Step_Validating(out message, out invalidControl))
            {
                m_CurrentStep.Step_Validated();
                CurrentStep = NextStep;
            }
            else if (!string.IsNullOrEmpty(message))
            {
                MessageBox.Show(this, message);
                if (null != invalidControl)
                {
                    invalidControl.Focus();
                }
            }
        }

        public virtual void GotoPreviousStep()
        {
            if (null != m_CurrentStep && null != m_CurrentStep.PreviousStep)
            {
                CurrentStep = m_CurrentStep.PreviousStep;
            }
        }

        public virtual void Finished()
        {
        }

        public virtual void Cancelled()
        {
        }

        public virtual void ShowHelp()
        {
        }

        /// <summary>
        /// The steps in the chain, first to last.
        /// </summary>
        internal List<StepPanel> Steps()
        {
            List<StepPanel> steps = new List<StepPanel>();
            for (StepPanel step = m_FirstStep; null != step; step = step.NextStep)
            {
                steps.Add(step);
            }
            return steps;
        }

        private void Attach(StepPanel step)
        {
            if (step.Wizard != this)
            {
                step.Wizard = this;
                step.StepNameChanged += Step_StepNameChanged;
            }
            if (!Controls.Contains(step))
            {
                step.Visible = (step == m_CurrentStep);
                step.Dock = DockStyle.Fill;
                Controls.Add(step);
                step.BringToFront();
            }
        }

        private void Step_StepNameChanged(object sender, EventArgs e)
        {
            StepsChanged();
        }

        private void StepsChanged()
        {
            if (null != m_InformationPanel)
            {
                m_InformationPanel.ShowProgress(this);
            }
            if (null != m_NavigationPanel)
            {
                m_NavigationPanel.UpdateButtons();
            }
        }
    }
}
