using System.ComponentModel;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    /// <summary>
    /// Language list as a ListView for flicker's sake
    /// </summary>
    public class LanguageListView : ListView
    {
        private IContainer components = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public LanguageListView()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
            // Set after InitializeComponent so the designer code cannot leave the list unbuffered.
            // The sealed override lets the constructor set the property, and subclasses cannot
            // override it.
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Make sure we are always double buffered
        /// </summary>
        protected sealed override bool DoubleBuffered
        {
            get
            {
                return base.DoubleBuffered;
            }

            set
            {
                base.DoubleBuffered = value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);

        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
