using System.Windows.Forms;

namespace CalroVex.Utils
{
    /// <summary>
    /// This class inhibits the control button shapes for mouse down and mouse hover.
    /// </summary>
    public class ToolStripNoDrag : System.Windows.Forms.ToolStrip
    {

        //Handle Mouse Down
        protected override void OnMouseDown(MouseEventArgs mea)
        {
            // The grip is matched by type name because the ToolStripGrip type is not public. A
            // click on a gap or a separator also skips the base handling.
            System.Windows.Forms.ToolStripItem item = this.GetItemAt(mea.Location);
            //item is null if mouse down over a separator or gap
            if (item != null && item.GetType().ToString() != "System.Windows.Forms.ToolStripGrip") //suppress mouse down behavior for grip
                base.OnMouseDown(mea);
        }

        //Handle Mouse Moves
        protected override void OnMouseMove(MouseEventArgs mea)
        {
            ToolStripItem item = this.GetItemAt(mea.Location);
            if (item != null && item.GetType().ToString() != "System.Windows.Forms.ToolStripGrip")//suppress mouse hover behavior for grip
                base.OnMouseMove(mea);

        }

        //Default to native Cursor
        public override Cursor Cursor
        {
            // Always the default cursor; any value assigned through the setter is discarded.
            get
            {
                return Cursors.Default;
            }
            set
            {
                //Ignore anyone that tries to set this to anything else.
            }
        }
    } // End class
} // End of namespace CalroVex.Utils
