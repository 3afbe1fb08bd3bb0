using System.ComponentModel;

namespace CalroVex.Utils.PropertyHandling
{
    partial class FlagsEditorControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
#pragma warning disable IDE1006 // Naming Styles
        System.ComponentModel.IContainer components = null;
        System.Windows.Forms.CheckedListBox checkedListBox1;
#pragma warning restore IDE1006 // Naming Styles

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung: 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor bearbeitet werden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FlagsEditorControl));
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBox1, "checkedListBox1");
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Name = "checkedListBox1";
            // 
            // FlagsEditorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkedListBox1);
            this.Name = "FlagsEditorControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
