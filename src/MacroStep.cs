/*
 * Defines a cloneable base for macro steps that gives each instance a fresh Guid and keeps the
 * command text its ToString reports, plus a do-nothing step usable wherever a real step is absent.
 * Subclasses supply Edit, Execute and Clone; the null step edits by showing an OK/Cancel box and
 * executes by writing a trace line and returning true.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace CalroVex.Utils
{
	// This is an abstract template class for executable MacroSteps
	public abstract class MacroStepBase : IMacroStep, ICloneable
	{
		protected MacroStepBase(MacroStepType stepType, string cmdStr) : this(stepType) { cmdString = cmdStr; }
		/// <summary>
		/// Both constructors reach this one and ID has a private setter, so every instance, a clone
		/// included, gets a new ID rather than its source's.
		/// </summary>
		protected MacroStepBase(MacroStepType stepType) { StepType = stepType; ID = Guid.NewGuid(); }

		// IMacroStep members
		public MacroStepType StepType { get; protected set; }
		public virtual string DisplayString { get { return ToString(); } }
		public Guid ID { get; private set; }
		public virtual bool CanEdit { get { return false; } }
		public abstract bool Edit();
		public abstract bool Execute();

		// ICloneable member
		public abstract object Clone();

		// Object methods
		public override string ToString()
		{
			return StepType.ToString() + " : " + cmdString;
		}

		protected string cmdString;
	}



	// This is the NullObject pattern. No need for a bunch of if(step != null) ...
	public class NullMacroStep : MacroStepBase
	{
		public NullMacroStep(string cmdString) : base(MacroStepType.Null, cmdString) { }

		// ICloneable members
		public override object Clone() { return new NullMacroStep(cmdString); }

		// IMacroStep members
		public override bool Edit()
		{
			DialogResult result = TAMessageBox.Show(MainApp.App.MainForm, "NullMacroStep.Edit()", utilResources.NullMacroStep_Edit_This_is_an_edit_form,
				MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, utilResources.NullMacroStep_Edit_Messagebox_content);
			// Only OK counts as a successful edit; Cancel, or closing the box, gives false.
			return result == DialogResult.OK;
		}

		public override bool Execute()
		{
			Trace.WriteLine("NullMacroStep.Execute: " + DisplayString);
			return true;
		}

		public override bool CanEdit { get { return true; } }
	}
}
