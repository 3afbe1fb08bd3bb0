using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.Utils
{
    /// <summary>
    /// DocTab common base class for control that only scrolls and prints.
    /// </summary>
    public class ScrollPrintDocTab : PrintableDocTabFromStringBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        #region Construction and Destruction

		public ScrollPrintDocTab(IAppDoc document, IAppViewSettings settings): base(document, settings)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components holds designer-created parts and is disposed only on an explicit
				// Dispose.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion 
        #region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScrollPrintDocTab));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ScrollPrintDocTab";
            this.ResumeLayout(false);

		}
        #endregion

        /// <summary>
        /// ContentSize of AutoScrollMinSize
        /// </summary>
        public Size ContentSize
        {
            // AutoScrollMinSize sets the area that scrolling covers, so this is how the content
            // extent is exposed.
            get
            {
                return AutoScrollMinSize;
            }
            set
            {
                AutoScrollMinSize = value;
            }
        }

        public override bool CanPageSetup
		{
			get
            {
                // This tab has no page setup.
                return false;
            }
        }


        /// <summary>
        /// Empty string for PrintableDocTabFromStringBase
        /// Must not be abstract if we want to instance
        /// </summary>
        protected override string PrintString
        {
            // An empty string gives a reader whose first ReadLine returns null, so the first page
            // draws nothing and HasMorePages is false.
            get
            {
                //print nothing
                return string.Empty;
            }
        }
    }
}
