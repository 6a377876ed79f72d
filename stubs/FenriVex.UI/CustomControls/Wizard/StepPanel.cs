// Stand-in for the maker's wizard framework: one page of a wizard, linked to the pages around it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Intuit.FenriVex.UI.CustomControls.Wizard
{
    public class StepPanel : UserControl
    {
        private Wizard m_Wizard;
        private StepPanel m_NextStep;
        private StepPanel m_PreviousStep;
        private string m_StepName = string.Empty;
        private string m_HelpAccessPointId = string.Empty;
        private readonly List<Control> m_FieldsToValidate = new List<Control>();

        public event EventHandler StepNameChanged;

        [Browsable(false)]
        public Wizard Wizard
        {
            get { return m_Wizard; }
            internal set { m_Wizard = value; }
        }

        [Browsable(false)]
        public StepPanel NextStep
        {
            get { return m_NextStep; }
            set { m_NextStep = value; }
        }

        [Browsable(false)]
        public StepPanel PreviousStep
        {
            get { return m_PreviousStep; }
            set { m_PreviousStep = value; }
        }

        /// <summary>
        /// The name the wizard's progress banner shows for this step.
        /// </summary>
        public virtual string StepName
        {
            get { return m_StepName; }
            set
            {
                m_StepName = value;
                OnStepNameChanged(this, EventArgs.Empty);
            }
        }

        public string HelpAccessPointId
        {
            get { return m_HelpAccessPointId; }
            set { m_HelpAccessPointId = value; }
        }

        public bool IsDeadEnd { get; set; }
        public bool IsPrintable { get; set; }
        public bool IsPrintEnabled { get; set; }
        public bool RequiredFieldsSet { get; set; }
        public bool Valid { get; set; }

        /// <summary>
        /// The controls the default Step_Validating checks, in order.
        /// </summary>
        [Browsable(false)]
        protected List<Control> FieldsToValidate
        {
            get { return m_FieldsToValidate; }
        }

        protected virtual void OnStepNameChanged(object sender, EventArgs e)
        {
            if (null != StepNameChanged)
            {
                StepNameChanged(sender, e);
            }
        }

        /// <summary>
        /// Called each time the step is shown, to fill it from the wizard's data.
        /// </summary>
        protected virtual bool GetContent()
        {
            return true;
        }

        internal bool ShowContent()
        {
            return GetContent();
        }

        protected virtual bool Field_Validating(Control controlToValidate, out string response)
        {
            response = null;
            return true;
        }

        /// <summary>
        /// Checks FieldsToValidate in order and stops at the first that fails.
        /// </summary>
        public virtual bool Step_Validating(out string response, out Control invalidControl)
        {
            response = null;
            invalidControl = null;
            foreach (Control field in m_FieldsToValidate)
            {
                if (!Field_Validating(field, out response))
                {
                    invalidControl = field;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Called when the step passed validation and the wizard moves on.
        /// </summary>
        public virtual void Step_Validated()
        {
        }
    }
}
